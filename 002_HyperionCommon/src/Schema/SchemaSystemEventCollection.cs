/*
 * Typed wrapper over CollectionBase for SchemaSystemEvent items, marked with XmlRoot
 * "SystemEvents" for XML serialization. Items keep insertion order and duplicates are allowed.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

#endregion

namespace Hyperion.Common.Schema
{
    [XmlRoot("SystemEvents")]
    public class SchemaSystemEventCollection : CollectionBase, IEnumerable<SchemaSystemEvent>
    {
        public SchemaSystemEventCollection()
        {
        }

        /// <summary>
        /// Iterating a null items argument throws a NullReferenceException.
        /// </summary>
        public SchemaSystemEventCollection(IEnumerable<SchemaSystemEvent> items)
        {
            foreach (var item in items)
            {
                List.Add(item);
            }
        }

        public void Add(SchemaSystemEvent item)
        {
            List.Add(item);
        }

        public SchemaSystemEvent this[int index]
        {
            get { return (SchemaSystemEvent) List[index]; }
            set { List[index] = value; }
        }

        public override string ToString()
        {
            // Shows only the count, e.g. "Count = 4".
            return string.Format("Count = {0}", List.Count);
        }

        /// <summary>
        /// Hides the untyped base enumerator so that foreach and LINQ see SchemaSystemEvent.
        /// </summary>
        public new IEnumerator<SchemaSystemEvent> GetEnumerator()
        {
            foreach (SchemaSystemEvent item in List)
            {
                yield return item;
            }
        }
    }
}
