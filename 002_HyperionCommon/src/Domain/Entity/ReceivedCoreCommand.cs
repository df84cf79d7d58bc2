/*
 * Records a command received from some source, with receive and process times and three
 * length-bounded text fields that Validate checks against their maximums.
 */
using System;
using Hyperion.Common.Core;
namespace Hyperion.Common.Domain.Entity
{
    public class ReceivedCoreCommand : EntityBase<Guid>
    {
        public const int RECEIVED_FROM_MAX_LENGTH = 256;

        public virtual DateTime ReceivedAt { get; set; }
        public virtual DateTime ProcessedAt { get; set; }
        /// <summary>
        /// Empty input is stored as null and null is read back as "", so the getter never returns
        /// null; Content and Information follow the same rule.
        /// </summary>
        public virtual String ReceivedFrom
        {
          get { return _receivedFrom == null ? "" : _receivedFrom; }
          set { _receivedFrom = (String.IsNullOrEmpty(value) ? null : value); }
        }
        public const int CONTENT_MAX_LENGTH = 1024;
        public virtual String Content
        {
          get { return _content == null ? "" : _content; }
          set { _content = System.String.IsNullOrEmpty(value) ? null : value; }
        }
        public const int INFORMATION_MAX_LENGTH = 1024;
        public virtual String Information
        {
          get { return _information == null ? "" : _information; }
          set { _information = System.String.IsNullOrEmpty(value) ? null : value; }
        }

        private String _receivedFrom;
        private String _content;
        private String _information;

        public ReceivedCoreCommand()
            : base()
        {
          // Each new instance gets a fresh Guid key when it is constructed.
          Id = Guid.NewGuid();
          // Both timestamps start at the sentinel value until real times are assigned.
          ReceivedAt = Constants.SENTINAL_TIMESTAMP;
          ProcessedAt = Constants.SENTINAL_TIMESTAMP;
          ReceivedFrom = "";
          Content = "";
          Information = "";
        }

        protected override void Validate()
        {
          // Rules are cleared first so that a corrected field no longer reports an old error. A
          // length equal to the maximum passes; one character more fails.
          ClearBrokenRules();

          if (ReceivedFrom.Length > RECEIVED_FROM_MAX_LENGTH)
          {
            AddBrokenRule("ReceivedFrom", string.Format("ReceivedFrom is too long (max. {0})", RECEIVED_FROM_MAX_LENGTH));
          }

          if (Content.Length > CONTENT_MAX_LENGTH)
          {
            AddBrokenRule("Content", string.Format("Content is too long (max. {0})", CONTENT_MAX_LENGTH));
          }

          if (Information.Length > INFORMATION_MAX_LENGTH)
          {
            AddBrokenRule("Information", string.Format("Information is too long (max. {0})", INFORMATION_MAX_LENGTH));
          }
        }
    }
}
