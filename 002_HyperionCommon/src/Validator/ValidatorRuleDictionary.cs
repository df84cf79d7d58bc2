using System.Collections.Generic;

namespace Hyperion.Common.Validator {
    /// <summary>
    /// Dictionary from string key to ValidatorRuleValue, with the default case-sensitive key
    /// comparer.
    /// </summary>
    public class ValidatorRuleDictionary : Dictionary<string, ValidatorRuleValue> { }
}
