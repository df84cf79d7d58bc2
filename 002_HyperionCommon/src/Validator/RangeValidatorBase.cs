using System;
using System.Collections.Generic;
using Hyperion.Common.Schema;

namespace Hyperion.Common.Validator
{
    /// <summary>
    /// Checks that text parses to a T within the MIN_INCLUSIVE and MAX_INCLUSIVE rules, whose
    /// values are parsed the same way.
    /// </summary>
    public abstract class RangeValidatorBase<T> : ValidatorBase where T : IComparable<T>
    {
        protected RangeValidatorBase(string xmlRules) : base(xmlRules)
        {
        }

        /// <summary>
        /// False for null, empty or unparseable text.
        /// </summary>
        protected abstract bool TryParse(string text, out T result);

        /// <summary>
        /// Every rule is checked and each failure is appended. The result is false if errors is
        /// non-empty, counting entries present before this call.
        /// </summary>
        public override bool Validate(string value, IList<string> errors)
        {
            if (value == null)
            {
                errors.Add("null value passed to Validate method");
                return false;
            }

            T typedValue;
            if (!TryParse(value, out typedValue))
            {
                errors.Add(string.Format("Invalid setting passed to Validate method: '{0}'", value));
                return false;
            }

            ValidatorRuleValue ruleValue = null;
            T limit;

            // A rule value that does not parse adds an error instead of being skipped.
            if (Rules.TryGetValue(SchemaRule.RULE_NAME_MIN_INCLUSIVE, out ruleValue))
            {
                if (!TryParse(ruleValue.Value, out limit))
                {
                    errors.Add(string.Format("Failed to get value for rule {0}", SchemaRule.RULE_NAME_MIN_INCLUSIVE));
                }
                else if (typedValue.CompareTo(limit) < 0)
                {
                    errors.Add(string.Format("Value is too small (min={0}, value={1})", ruleValue.Value, value));
                }
            }

            if (Rules.TryGetValue(SchemaRule.RULE_NAME_MAX_INCLUSIVE, out ruleValue))
            {
                if (!TryParse(ruleValue.Value, out limit))
                {
                    errors.Add(string.Format("Failed to get value for rule {0}", SchemaRule.RULE_NAME_MAX_INCLUSIVE));
                }
                else if (typedValue.CompareTo(limit) > 0)
                {
                    errors.Add(string.Format("Value is too large (max={0}, value={1})", ruleValue.Value, value));
                }
            }

            return errors.Count == 0;
        }
    }
}
