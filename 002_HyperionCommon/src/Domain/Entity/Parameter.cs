/*
 * Holds one schema parameter: its name, token and description, a data type, whether the value is
 * enclosed, and array settings. Validate adds no broken rules, so IsValid on the base class clears
 * the list and returns true. The three text properties store an empty value as null and read it
 * back as an empty string, so callers never get null from them.
 */
namespace Hyperion.Common.Domain.Entity
{
    public class Parameter : EntityBase<int>
    {
        public const int INVALID_ID = 0;

        public Parameter()
        {
            Id = INVALID_ID;
            Name = string.Empty;
            Token = string.Empty;
            Description = string.Empty;
            // DataType and Schema stay null until they are assigned.
            DataType = null;
            Enclose = false;
            Array = false;
            ArrayLength = 0;
            ArrayIncrement = 1;
            Schema = null;
        }

        public const int TOKEN_MAX_LENGTH = 256;

        private string _name;

        public virtual string Name
        {
            get
            {
                // For example, setting Name to "" stores null, and this getter then returns "".
                return _name ?? string.Empty;
            }

            set
            {
                _name = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        public const int DESCRIPTION_MAX_LENGTH = 1024;

        private string _token;

        public virtual string Token
        {
            get
            {
                return _token ?? string.Empty;
            }

            set
            {
                _token = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        public const int NAME_MAX_LENGTH = 256;

        private string _description;

        public virtual string Description
        {
            get
            {
                return _description ?? string.Empty;
            }

            set
            {
                _description = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        public virtual DataType DataType { get; set; }

        public virtual bool Enclose { get; set; } // quoted

        public virtual bool Array { get; set; }

        public const int ARRAY_OFFSET_NAME_MAX_LENGTH = 256;

        public virtual int ArrayLength { get; set; }

        public virtual int ArrayIncrement { get; set; }

        /// <summary>
        /// Reference to the Schema this parameter pertains to.
        /// </summary>
        public virtual SchemaHistory Schema { get; set; }


        protected override void Validate()
        {
        }

        public override string ToString()
        {
            // Returns Name, which is an empty string when no name is set.
            return Name;
        }
    }

}
