/*
 * Composite key made of a DmpRequestParameter and an integer index, used as the id of
 * DmpRequestValue. Equality compares the parameter's Id and the index, so keys built from two
 * different parameter objects that have the same Id count as equal.
 */
using System;

namespace Hyperion.Common.Domain.Entity
{
    public class DmpRequestValueId
    {
        public DmpRequestParameter DmpRequestParameter { get; set; }
        public int Index { get; set; }

        public DmpRequestValueId()
        {
            // The parameterless constructor leaves the parameter null. Equals, GetHashCode and
            // ToString all dereference it, so it must be assigned before the key is compared,
            // hashed or printed.
            DmpRequestParameter = null;
            Index = 0;
        }

        public DmpRequestValueId(DmpRequestParameter dmpRequestParameter, int index)
        {
            DmpRequestParameter = dmpRequestParameter;
            Index = index;
        }

        #region Overrides

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is DmpRequestValueId))
                return false;

            var toCompare = obj as DmpRequestValueId;
            if (toCompare == null)
                return false;

            // Both sides' parameters are dereferenced for their Id.
            return DmpRequestParameter.Id == toCompare.DmpRequestParameter.Id && Index == toCompare.Index;
        }

        public override int GetHashCode()
        {
            // XOR of the parameter's hash and the index; with Index 0 the result is just the
            // parameter's hash.
            return DmpRequestParameter.GetHashCode() ^ Index.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("DmpRequestParameter={0},Index={1}", DmpRequestParameter.Id, Index);
        }

        #endregion
    }
}
