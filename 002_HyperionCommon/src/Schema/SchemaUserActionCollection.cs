/*
 * Typed list of SchemaUserAction items on top of CollectionBase, serialised under a UserActions
 * root. The typed Add and the integer indexer are what XmlSerializer uses to read and write the
 * items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    [XmlRoot("UserActions")]
    public class SchemaUserActionCollection : CollectionBase, IEnumerable<SchemaUserAction>
    {
        public SchemaUserActionCollection()
        {
        }

        /// <summary>
        /// Copies the references from items in enumeration order; a null sequence throws.
        /// </summary>
        public SchemaUserActionCollection(IEnumerable<SchemaUserAction> items)
        {
            foreach (SchemaUserAction item in items)
            {
                this.List.Add(item);
            }
        }

        #region Public Method(s)

        public void Add(SchemaUserAction item)
        {
            this.List.Add(item);
        }

        public SchemaUserAction this[Int32 index]
        {
            get
            {
                // Casts from the untyped list; an out-of-range index throws
                // ArgumentOutOfRangeException.
                return ((SchemaUserAction)this.List[index]);
            }
            set
            {
                this.List[index] = value;
            }
        }

        public override String ToString()
        {
            return String.Format("Count = {0}", this.List.Count);
        }

        #endregion

        #region IEnumerable<SchemaUserAction> Members

        /// <summary>
        /// Lets foreach yield typed SchemaUserAction items.
        /// </summary>
        public IEnumerator<SchemaUserAction> GetEnumerator()
        {
            foreach (SchemaUserAction item in this.List)
            {
                yield return item;
            }

            yield break;
        }

        #endregion
    }
}
