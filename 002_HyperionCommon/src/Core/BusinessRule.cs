namespace Hyperion.Common.Core
{
    /// <summary>
    /// Business rule
    /// </summary>
    public class BusinessRule
    {
        /// <summary>
        /// Domain entity to which the Rule applies
        /// </summary>
        public string Property { get; set; }
        
        
        /// <summary>
        /// Rule appicable to the domain entity Property
        /// </summary>
        public string Rule { get; set; }


        /// <summary>
        /// Both strings start empty, so ToString prints "Property: , Rule: ".
        /// </summary>
        public BusinessRule()
        {
            Property = "";
            Rule = "";
        }


        /// <summary>
        /// Values are stored as given; null is not replaced with an empty string.
        /// </summary>
        public BusinessRule(string property, string rule)
        {
            Property = property;
            Rule = rule;
        }


        public override string ToString()
        {
            return string.Format("Property: {0}, Rule: {1}", Property, Rule);
        }
    }
}
