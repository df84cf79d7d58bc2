namespace Hyperion.Common.Validator
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface to validate an incoming parameter against it's data type.
    /// </summary>
    public interface IValidator
    {
        /// <summary>
        /// Validates a given value against a validator.
        /// </summary>
        /// <param name="value">The value to validate</param>
        /// <param name="errors">A list of error strings</param>
        /// <returns>True if valid otherwise false</returns>
        bool Validate(string value, IList<string> errors);

        /// <summary>
        /// Use the xml string in the database to configure this validator.
        /// </summary>
        /// <param name="xml">xml string in of the parameter in the database</param>
        void Deserialize(string xml);

        /// <summary>
        /// Convert the sting value to the data type associated with the validator.
        /// </summary>
        /// <param name="value">value being validated</param>
        /// <returns>value in it's data type</returns>
        object GetTypedValue(string value);
    }
}
