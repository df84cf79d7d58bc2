namespace Hyperion.Common.Validator
{
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Validator collection interface.
    /// </summary>
    public interface IValidatorCollection
    {
        /// <summary>
        /// Initialises the validator collection.
        /// </summary>
        /// <param name="dataTypes">A collection of data types.</param>
        void Initialise(IEnumerable<DataType> dataTypes);

        /// <summary>
        /// Checks if there is validator for the given type
        /// </summary>
        /// <param name="dataTypeId">The data type id</param>
        /// <returns>True if a validator exists otherwise false</returns>
        bool HasValidator(int dataTypeId);

        /// <summary>
        /// Retrieve the validator for the given data type.
        /// </summary>
        /// <param name="dataTypeId">The data type id.</param>
        /// <returns>A validator otherwise null.</returns>
        IValidator GetValidator(int dataTypeId);

        /// <summary>
        /// Gets the count of the validators in the collection.
        /// </summary>
        /// <returns>Count of validators.</returns>
        int GetCount();
    }
}
