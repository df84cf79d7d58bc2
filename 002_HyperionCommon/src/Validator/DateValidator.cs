using System;
using System.Globalization;

namespace Hyperion.Common.Validator
{
    /// <summary>
    /// Checks that text is a date and time, parsed in the current culture, within the
    /// MIN_INCLUSIVE and MAX_INCLUSIVE rules.
    /// </summary>
    public class DateValidator : RangeValidatorBase<DateTime>
    {
        public DateValidator(string xmlRules) : base(xmlRules)
        {
        }

        /// <summary>
        /// Invalid text throws FormatException, and a null string gives DateTime.MinValue.
        /// </summary>
        public override object GetTypedValue(string value)
        {
            return Convert.ToDateTime(value);
        }

        protected override bool TryParse(string text, out DateTime result)
        {
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out result);
        }
    }
}
