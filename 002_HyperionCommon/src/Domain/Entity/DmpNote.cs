namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// A note attached to a single Dmp; the shared note fields come from NoteBase.
    /// </summary>
    public class DmpNote : NoteBase
    {
        public virtual Dmp Dmp { get; set; }

        protected override void Validate()
        {
        }
    }
}
