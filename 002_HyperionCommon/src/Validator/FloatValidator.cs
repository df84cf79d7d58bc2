/*
 * Checks that a string parses as a float with Convert.ToSingle, which uses the current culture,
 * and converts it to a typed value. Validate adds messages to the caller's errors list and reports
 * success only if that list is empty afterwards.
 */
using System;
using System.Collections.Generic;

namespace Hyperion.Common.Validator
{
    public class FloatValidator : ValidatorBase
    {
        public FloatValidator(string xmlRules) : base(xmlRules)
        {
        }

        public override bool Validate(string value, IList<string> errors)
        {
            if (value == null)
            {
                errors.Add("null value passed to Validate method");
                return false;
            }

            try
            {
                // Only parsing is checked here; xmlRules given to the base class is not consulted
                // in this method.
                Convert.ToSingle(value);
            }
            catch
            {
                errors.Add(string.Format("Invalid setting passed to Validate method: '{0}'", value));
            }

            // The whole list is tested, so an errors list that already holds entries makes
            // Validate return false even for "1.5".
            return errors.Count == 0;
        }

        public override object GetTypedValue(string value)
        {
            // No exception is caught here, so an unparsable string throws; the result is a boxed
            // float.
            return Convert.ToSingle(value);
        }
    }
}
