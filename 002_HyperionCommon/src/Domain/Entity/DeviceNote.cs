/*
 * Note entity tied to a single Device; every other member comes from NoteBase, and the constructor
 * sets nothing.
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    public class DeviceNote : NoteBase
    {
        public virtual Device Device { get; set; }

        protected override void Validate()
        {
            throw new NotImplementedException();
        }

        public DeviceNote()
        {

        }
    }
}
