/*
 * Keeps SchemaParameter items in a CollectionBase so XmlSerializer can read and write a Parameters
 * element; the typed Add and indexer fix the item type, and the new GetEnumerator lets foreach
 * yield SchemaParameter directly.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

#endregion

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Serialized under the root element Parameters. Duplicates are kept.
    /// </summary>
    [XmlRoot("Parameters")]
    public class SchemaParameterCollection : CollectionBase, IEnumerable<SchemaParameter>
    {
        public SchemaParameterCollection()
        {
        }

        public void Add(SchemaParameter item)
        {
            // Adding through List rather than InnerList runs CollectionBase's validation, which
            // rejects a null item.
            List.Add(item);
        }

        public SchemaParameter this[int index]
        {
            get { return (SchemaParameter) List[index]; }
            set { List[index] = value; }
        }

        public new IEnumerator<SchemaParameter> GetEnumerator()
        {
            foreach (SchemaParameter item in List)
            {
                yield return item;
            }
        }
    }
}
