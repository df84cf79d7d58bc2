/*
 * Maps data type ids to validators built from each DataType's base type and rules. Initialise must
 * run before lookups. Data types whose base type matches no case get no entry, and GetValidator
 * returns null for them.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Schema;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Validator
{
    public class ValidatorCollection : IValidatorCollection
    {
        /// <summary>
        /// Keyed by DataType.Id, with one validator per id.
        /// </summary>
        protected IDictionary<Int32, IValidator> _validators = new Dictionary<Int32, IValidator>();

        public ValidatorCollection(IUnitOfWork unitOfWork)
        {
        }

        public Boolean HasValidator(Int32 dataTypeId)
        {
            return this._validators.ContainsKey(dataTypeId);
        }

        /// <summary>
        /// Null for ids without a validator.
        /// </summary>
        public IValidator GetValidator(Int32 dataTypeId)
        {
            // Checks HasValidator first, so a missing id returns null instead of throwing
            // KeyNotFoundException.
            return this.HasValidator(dataTypeId) ? this._validators[dataTypeId] : null;
        }

        public void Initialise(IEnumerable<DataType> dataTypes)
        {
            foreach (DataType dataType in dataTypes)
            {
                IValidator validator = null;

                switch (dataType.BaseType)
                {
                    case SystemSchema.BASE_TYPE_STRING:           validator = new StringValidator(dataType.Rules);        break;
                    case SystemSchema.BASE_TYPE_DATE:             validator = new DateValidator(dataType.Rules);          break;
                    case SystemSchema.BASE_TYPE_DECIMAL:          validator = new FloatValidator(dataType.Rules);         break;
                    case SystemSchema.BASE_TYPE_ENUM:             validator = new EnumValidator(dataType.Rules);          break;
                    case SystemSchema.BASE_TYPE_INTEGER:          validator = new IntegerValidator(dataType.Rules);       break;
                    default:                                      validator = null;                                       break;
                }

                if (validator != null)
                {
                    // Dictionary.Add throws ArgumentException on a repeated id. The same data type
                    // listed twice, or a second Initialise over the same types, fails partway and
                    // keeps the entries added before it.
                    this._validators.Add(dataType.Id, validator);
                }
            }
        }

        public Int32 GetCount()
        {
            return this._validators.Count;
        }
    }
}
