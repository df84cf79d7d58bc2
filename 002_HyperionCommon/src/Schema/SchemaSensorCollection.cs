/*
 * Typed wrapper over CollectionBase for SchemaSensor items that drops duplicates. Add and the
 * seeding constructor append an item only if List.Contains, which compares with the item's Equals,
 * does not already find it. Each Contains check scans the list, so seeding n items costs on the
 * order of n squared comparisons.
 */
#region

using System.Collections;
using System.Collections.Generic;

#endregion

namespace Hyperion.Common.Schema
{
    public class SchemaSensorCollection : CollectionBase, IEnumerable<SchemaSensor>
    {
        public SchemaSensorCollection()
        {
            List.Clear();
        }

        public SchemaSensorCollection(IEnumerable<SchemaSensor> items)
        {
            foreach (var item in items)
            {
                if (!List.Contains(item))
                {
                    Add(item);
                }
            }
        }


        public void Add(SchemaSensor item)
        {
            if (!List.Contains(item))
            {
                List.Add(item);
            }
        }

        /// <summary>
        /// The setter skips the duplicate check, so assigning by index can place an item that is
        /// already in the list.
        /// </summary>
        public SchemaSensor this[int index]
        {
            get { return (SchemaSensor) List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Lazy enumeration over the inner List; changing the collection during a loop makes it
        /// throw.
        /// </summary>
        public new IEnumerator<SchemaSensor> GetEnumerator()
        {
            foreach (SchemaSensor item in List)
            {
                yield return item;
            }
        }

        public override string ToString()
        {
            // Shows only the count, e.g. "Count = 2".
            return string.Format("Count = {0}", List.Count);
        }
    }
}
