/*
 * Pairs a value with the rule values it is checked against; the constructor copies the given
 * sequence into its own list, so later changes to the source are not seen.
 */
using System.Collections.Generic;

namespace Hyperion.Common.Validator
{
    public class ValidatorRuleValue
    {
        public string Value { get; protected set; }

        public IList<string> RuleValues { get; protected set; }

        public ValidatorRuleValue(string value, IEnumerable<string> values)
        {
            Value = value;
            RuleValues = new List<string>(values);
        }
    }
}
