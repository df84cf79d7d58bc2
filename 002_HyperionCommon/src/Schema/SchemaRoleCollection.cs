/*
 * Typed wrapper over CollectionBase for SchemaRole items, marked with XmlRoot "Roles" for XML
 * serialization. It adds a typed Add, an indexer and a generic enumerator over the untyped inner
 * List. Items keep insertion order and duplicates are allowed.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

#endregion

namespace Hyperion.Common.Schema
{
    [XmlRoot("Roles")]
    public class SchemaRoleCollection : CollectionBase, IEnumerable<SchemaRole>
    {
        public SchemaRoleCollection()
        {
        }

        public SchemaRoleCollection(IEnumerable<SchemaRole> roles)
        {
            foreach (var role in roles)
            {
                List.Add(role);
            }
        }

        public void Add(SchemaRole item)
        {
            List.Add(item);
        }

        public SchemaRole this[int index]
        {
            get { return (SchemaRole) List[index]; }
            set { List[index] = value; }
        }

        public override string ToString()
        {
            // Shows only the count, e.g. "Count = 3".
            return string.Format("Count = {0}", List.Count);
        }

        /// <summary>
        /// Hides the untyped base enumerator so that foreach and LINQ see SchemaRole. It iterates
        /// lazily, so changing the collection during a loop makes the inner enumerator throw.
        /// </summary>
        public new IEnumerator<SchemaRole> GetEnumerator()
        {
            foreach (SchemaRole item in List)
            {
                yield return item;
            }
        }
    }
}
