using System;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Common.Validator {
    public abstract class ValidatorBase : IValidator {
        public ValidatorRuleDictionary Rules { get; protected set; }
        private IList<string> Errors { get; set; }

        protected ValidatorBase(string xmlRules) {
            Rules = new ValidatorRuleDictionary();
            Errors = new List<string>();

            // Null or empty rules fall back to an empty <Rules /> document, which gives no rules.
            string xmlRulesActual = !string.IsNullOrEmpty(xmlRules) ? xmlRules : "<Rules />";

            Deserialize(xmlRulesActual);
        }

        public void Deserialize(string xml) {
            var collection = Schema.SchemaRuleCollection.FromString(xml);

            // Parsing happens before clearing, so a parse failure keeps the old rules; a duplicate
            // rule name then makes Add throw with only the earlier rules loaded.
            Rules.Clear();

            foreach (var rule in collection) {
                var items = rule.Values.Select(r => r.Value).ToList();

                Rules.Add(rule.Name, new ValidatorRuleValue(rule.Value, items));
            }
        }


        #region IValidator Members

        public abstract bool Validate(string value, IList<string> errors);
        public abstract object GetTypedValue(string value);

        #endregion
    }

    /// <summary>
    /// This input validator is much simpler and more straightforward. The derived validators use this procedure:
    /// 
    /// <list>
    /// <item>Validates the rules being passed in are valid. Each implementation has their own set of rules.</item>
    /// <item>Validates the value given by checking the rule dictionary to find matches.</item>
    ///	<item>Validates the value falls within the range specified.</item>
    /// </list>
    /// </summary>
    public class EnumValidator : ValidatorBase {
        public EnumValidator(string xmlRules) : base(xmlRules) { }

        public override bool Validate(string value, IList<string> errors) {
            // Needs a rule named exactly "ENUM". Failures append to errors, which must not be
            // null; success adds nothing.
            if (Rules.ContainsKey(Schema.SchemaRule.RULE_NAME_ENUM)) {
                if (Rules[Schema.SchemaRule.RULE_NAME_ENUM].RuleValues.Contains(value)) {
                    return true;
                }
                errors.Add(string.Format("'{0}' is not a valid enumeration value", value));
                return false;
            }
            errors.Add("No enumeration values defined.");
            return false;
        }

        public override object GetTypedValue(string value) { return value; }
    }
}
