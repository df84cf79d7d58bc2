/*
 * Typed list of SchemaDataType items over CollectionBase, serialized under the XML root Types. Add
 * and the indexer store items in the untyped inner List and read them back by cast. Duplicates are
 * kept. The typed GetEnumerator hides the base one, so foreach over this type yields
 * SchemaDataType items directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema {
    [XmlRoot("Types")]
    public class SchemaDataTypeCollection : CollectionBase, IEnumerable<SchemaDataType> {
        #region IEnumerable<SchemaDataType> Members

        public SchemaDataTypeCollection() {

        }

        public SchemaDataTypeCollection(IEnumerable<SchemaDataType> items) {
            foreach (SchemaDataType item in items) {
                List.Add(item);
            }
        }

        public void Add(SchemaDataType item) {
            List.Add(item);
        }

        public SchemaDataType this[int index] {
            get { return (SchemaDataType)List[index]; }
            set { List[index] = value; }
        }

        public override string ToString() {
            return string.Format("Count = {0}", List.Count);
        }

        #endregion

        /// <summary>
        /// Declared new, so it is chosen only when the static type is this class; each item is cast
        /// as it is yielded.
        /// </summary>
        public new IEnumerator<SchemaDataType> GetEnumerator() {
            foreach (var item in List) {
                yield return (SchemaDataType)item;
            }
        }
    }
}
