/*
 * XML-serialisable typed list of SchemaSystemEventStatus items under the root element
 * SystemEventStatuses; items sit in CollectionBase's untyped List and are cast back on the way
 * out.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Hyperion.Common.Schema
{
    [XmlRoot("SystemEventStatuses")]
    public class SchemaSystemEventStatusCollection : CollectionBase, IEnumerable<SchemaSystemEventStatus>
    {
        public SchemaSystemEventStatusCollection()
        {

        }

        /// <summary>
        /// Copies the items in their order; a null sequence throws NullReferenceException from the
        /// foreach.
        /// </summary>
        public SchemaSystemEventStatusCollection(IEnumerable<SchemaSystemEventStatus> items)
        {
            foreach (SchemaSystemEventStatus item in items)
            {
                List.Add(item);
            }
        }

        
        public void Add(SchemaSystemEventStatus item)
        {
            List.Add(item);
        }
        

        public SchemaSystemEventStatus this[int index]
        {
            get { return (SchemaSystemEventStatus)List[index]; }
            set { List[index] = value; }
        }


        /// <summary>
        /// Shows only the count, so three items give "Count = 3".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Count = {0}", List.Count);
        }


        /// <summary>
        /// Hides the base untyped enumerator, so foreach and LINQ see SchemaSystemEventStatus
        /// items.
        /// </summary>
        public new IEnumerator<SchemaSystemEventStatus> GetEnumerator()
        {
            foreach (SchemaSystemEventStatus item in List)
            {
                yield return item;
            }
        }
    }
}
