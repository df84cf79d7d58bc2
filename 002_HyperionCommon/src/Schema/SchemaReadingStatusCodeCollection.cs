/*
 * Typed list of SchemaReadingStatusCode items over CollectionBase, serialized under the XML root
 * ReadingStatusCodes. Add and the indexer keep items in the untyped inner List, and the getter
 * casts them back. Duplicates are kept. The new GetEnumerator hides the base one, so foreach over
 * this type yields typed items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema {
    [XmlRoot("ReadingStatusCodes")]
    public class SchemaReadingStatusCodeCollection : CollectionBase, IEnumerable<SchemaReadingStatusCode> {
        #region IEnumerable<SchemaReadingStatusCode> Members

        public SchemaReadingStatusCodeCollection() {
            
        }

        public SchemaReadingStatusCodeCollection(IEnumerable<SchemaReadingStatusCode> items) {
            foreach (SchemaReadingStatusCode item in items) {
                List.Add(item);
            }
        }

        public void Add(SchemaReadingStatusCode item) {
            List.Add(item);
        }

        public SchemaReadingStatusCode this[int index] {
            get { return (SchemaReadingStatusCode)List[index]; }
            set { List[index] = value; }
        }

        public override string ToString() {
            return string.Format("Count = {0}", List.Count);
        }

        #endregion

        /// <summary>
        /// Used only when the static type is this class; each item is cast as it is yielded.
        /// </summary>
        public new IEnumerator<SchemaReadingStatusCode> GetEnumerator() {
            foreach (var item in List) {
                yield return (SchemaReadingStatusCode)item;
            }
        }
    }
}
