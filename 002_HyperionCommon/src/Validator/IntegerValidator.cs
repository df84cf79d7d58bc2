using System;
using System.Globalization;

namespace Hyperion.Common.Validator
{
    /// <summary>
    /// Checks that text is a whole number within the MIN_INCLUSIVE and MAX_INCLUSIVE rules.
    /// </summary>
    public class IntegerValidator : RangeValidatorBase<int>
    {
        public IntegerValidator(string xmlRules) : base(xmlRules)
        {
        }

        /// <summary>
        /// Invalid text throws FormatException, and a null string gives 0.
        /// </summary>
        public override object GetTypedValue(string value)
        {
            return Convert.ToInt32(value);
        }

        protected override bool TryParse(string text, out int result)
        {
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out result);
        }
    }
}
