/*
 * Abstract base for notes keyed by Guid. It records who created and last updated each note and
 * when, plus free-text content. Each string property keeps empty values as null and reads null
 * back as "". ReportNote and ReadingNote each add a link to the object the note belongs to, a
 * Report or a Reading.
 */
using System;

namespace Hyperion.Common.Domain.Entity
{
    public abstract class NoteBase : EntityBase<Guid>
    {
        /// <summary>
        /// Not checked by the setters; Content has no length constant here.
        /// </summary>
        public const int CREATED_BY_MAX_LENGTH = 256;
        public const int UPDATED_BY_MAX_LENGTH = 256;

        private string _createdBy;
        private string _updatedBy;
        private string _content;

        public virtual DateTime Created { get; set; }

        public virtual string CreatedBy
        {
            get { return _createdBy ?? ""; }
            set { _createdBy = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual DateTime Updated { get; set; }

        public virtual string UpdatedBy
        {
            get { return _updatedBy ?? ""; }
            set { _updatedBy = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Content
        {
            get { return _content ?? ""; }
            set { _content = string.IsNullOrEmpty(value) ? null : value; }
        }
    }

    public class ReportNote : NoteBase
    {
        /// <summary>
        /// The Report this note belongs to.
        /// </summary>
        public virtual Report Report { get; set; }

        protected override void Validate()
        {
            throw new NotImplementedException();
        }
    }

    public class ReadingNote : NoteBase
    {
        /// <summary>
        /// The Reading this note belongs to.
        /// </summary>
        public virtual Reading Reading { get; set; }

        protected override void Validate()
        {
            throw new NotImplementedException();
        }
    }
}
