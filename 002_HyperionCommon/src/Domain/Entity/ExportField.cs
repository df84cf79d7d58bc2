namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// A field that can be exported for a Dmp; each Dmp holds its value in a DmpExportField.
    /// </summary>
    public class ExportField : EntityBase<int>
    {
        public const int INVALID_ID = 0;

        private string _name;

        /// <summary>
        /// Empty is stored as null and read back as "".
        /// </summary>
        public virtual string Name
        {
            get { return _name ?? ""; }
            set { _name = string.IsNullOrEmpty(value) ? null : value; }
        }

        public ExportField()
        {
            Id = INVALID_ID;
            Name = "";
        }

        protected override void Validate()
        {
        }
    }
}
