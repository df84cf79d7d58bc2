/*
 * Ordered collection of distinct SchemaUnitOfMeasurement items over CollectionBase. Both the
 * copying constructor and Add skip an item the list already Contains, so equality follows the
 * item's Equals. The indexer and the typed GetEnumerator cast items from the untyped inner List.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema {
    public class SchemaUnitOfMeasurementCollection : CollectionBase {
        public SchemaUnitOfMeasurementCollection() {
            List.Clear();
        }

        public SchemaUnitOfMeasurementCollection(IEnumerable<SchemaUnitOfMeasurement> items) {
            foreach (SchemaUnitOfMeasurement c in items) {
                if (!List.Contains(c)) {
                    Add(c);
                }
            }
        }

        public void Add(SchemaUnitOfMeasurement item) {
            // Contains scans the whole list, so each Add takes time that grows with the count.
            if (!List.Contains(item)) {
                List.Add(item);
            }
        }

        public SchemaUnitOfMeasurement this[int index] {
            get { return (SchemaUnitOfMeasurement)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// This class does not implement IEnumerable&lt;SchemaUnitOfMeasurement&gt;, so only code
        /// that calls this method directly gets the typed items.
        /// </summary>
        public new IEnumerator<SchemaUnitOfMeasurement> GetEnumerator() {
            foreach (var item in List) {
                yield return (SchemaUnitOfMeasurement)item;
            }
        }

        public override string ToString() {
            return string.Format("Count = {0}", List.Count);
        }
    }
}
