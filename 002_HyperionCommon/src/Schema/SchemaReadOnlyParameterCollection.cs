/*
 * XML-serialisable collection of read-only parameter ids that drops duplicates, both in Add and
 * when built from a sequence, and enumerates as ints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;

namespace Hyperion.Common.Schema
{
    [XmlRoot("RO_Parameters")]
    [XmlType("Id")]
    public class SchemaReadOnlyParameterCollection : System.Collections.CollectionBase, IEnumerable<int>
    {
        public SchemaReadOnlyParameterCollection()
            : base()
        {
            List.Clear();
        }

        public SchemaReadOnlyParameterCollection(IEnumerable<int> items)
        {
            foreach (int item in items)
            {
                if (!List.Contains(item))
                {
                    Add(item);
                }
            }
        }

        public void Add(int item)
        {
            if (!List.Contains(item))
            {
                List.Add(item);
            }
        }

        public int this[int index]
        {
            get { return (int)List[index]; }
            // The setter writes straight to the underlying list without the duplicate check that
            // Add makes.
            set { List[index] = value; }
        }

        #region IEnumerable<int> Members

        /// <summary>
        /// new hides CollectionBase's untyped enumerator, so foreach over this type yields int,
        /// with each element unboxed from the underlying list.
        /// </summary>
        public new IEnumerator<int> GetEnumerator()
        {
            foreach (int item in List)
            {
                yield return item;
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("Count = {0}", List.Count);
        }
    }
}
