namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// A user role from the system schema. Its id, as text, is the role name the membership role
    /// provider holds.
    /// </summary>
    public class Role : EntityBase<int>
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

        public Role()
        {
            Id = INVALID_ID;
            Name = "";
        }

        protected override void Validate()
        {
        }
    }
}
