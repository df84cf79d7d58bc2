/*
 * Ordered set of distinct ints over CollectionBase, serialized under the XML root RW_Parameters.
 * Both the copying constructor and Add skip a value already present, so adding 3, 5, 3 leaves two
 * items, 3 and 5.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema {
    [XmlRoot("RW_Parameters")]
    public class SchemaReadWriteParameterCollection : CollectionBase, IEnumerable<int> {
        #region IEnumerable<int> Members

        public SchemaReadWriteParameterCollection() {
            List.Clear();
        }

        public SchemaReadWriteParameterCollection(IEnumerable<int> items) {
            foreach (int c in items) {
                if (!List.Contains(c)) {
                    Add(c);
                }
            }
        }

        public void Add(int item) {
            // List.Contains scans the whole list, so each Add takes time that grows with the
            // count.
            if (!List.Contains(item)) {
                List.Add(item);
            }
        }

        public int this[int index] {
            // Ints are held boxed in the inner list and are unboxed on read.
            get { return (int)List[index]; }
            set { List[index] = value; }
        }

        public new IEnumerator<int> GetEnumerator() {
            foreach (var item in List) {
                yield return (int)item;
            }
        }

        public override string ToString() {
            return string.Format("Count = {0}", List.Count);
        }

        #endregion
    }
}
