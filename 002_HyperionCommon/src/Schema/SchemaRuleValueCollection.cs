/*
 * Typed list of SchemaRuleValue items over CollectionBase, serialized under the XML root Values.
 * Items go into the untyped inner List through Add and the indexer, and are cast back on read.
 * Duplicates are kept. The new GetEnumerator hides the base one, so foreach yields SchemaRuleValue
 * items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema {
    [XmlRoot("Values")]
    public class SchemaRuleValueCollection : CollectionBase, IEnumerable<SchemaRuleValue> {
        #region IEnumerable<SchemaRuleValue> Members

        public SchemaRuleValueCollection() {
            
        }

        public SchemaRuleValueCollection(IEnumerable<SchemaRuleValue> items) {
            foreach (SchemaRuleValue item in items) {
                List.Add(item);
            }
        }

        public void Add(SchemaRuleValue item) {
            List.Add(item);
        }

        public SchemaRuleValue this[int index] {
            get { return (SchemaRuleValue)List[index]; }
            set { List[index] = value; }
        }

        public override string ToString() {
            return string.Format("Count = {0}", List.Count);
        }

        #endregion

        public new IEnumerator<SchemaRuleValue> GetEnumerator() {
            foreach (var item in List) {
                yield return (SchemaRuleValue)item;
            }
        }
    }
}
