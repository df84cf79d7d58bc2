using System;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// One modem error reported with a DmpError.
    /// </summary>
    public class DmpModemError : EntityBase<Guid>
    {
        private string _errorType;
        private string _value;

        /// <summary>
        /// Empty is stored as null and read back as "", as is Value.
        /// </summary>
        public virtual string ErrorType
        {
            get { return _errorType ?? ""; }
            set { _errorType = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Value
        {
            get { return _value ?? ""; }
            set { _value = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual DmpError DmpError { get; set; }

        public DmpModemError()
        {
            // The Id is generated here, before the entity is saved.
            Id = Guid.NewGuid();
            ErrorType = "";
            Value = "";
            DmpError = null;
        }

        protected override void Validate()
        {
        }
    }
}
