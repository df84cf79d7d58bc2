namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// A unit that channel values are displayed in, from the system schema.
    /// </summary>
    public class UnitOfMeasurement : EntityBase<int>
    {
        public const int INVALID_ID = 0;

        private string _name;
        private string _abbreviation;

        /// <summary>
        /// Empty is stored as null and read back as "", as is Abbreviation.
        /// </summary>
        public virtual string Name
        {
            get { return _name ?? ""; }
            set { _name = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Abbreviation
        {
            get { return _abbreviation ?? ""; }
            set { _abbreviation = string.IsNullOrEmpty(value) ? null : value; }
        }

        public UnitOfMeasurement()
        {
            Id = INVALID_ID;
            Name = "";
            Abbreviation = "";
        }

        protected override void Validate()
        {
        }
    }
}
