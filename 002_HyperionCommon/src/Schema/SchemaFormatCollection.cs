using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Represents a collection of typed SchemaFormat objects
    /// </summary>
    public class SchemaFormatCollection : CollectionBase, IEnumerable<SchemaFormat>
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public SchemaFormatCollection()
        {
            List.Clear();
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="items"></param>
        public SchemaFormatCollection(IEnumerable<SchemaFormat> items)
        {
            // Duplicates within items are dropped, compared through SchemaFormat.Equals. A null
            // items argument throws.
            foreach (SchemaFormat item in items)
            {
                if (!List.Contains(item))
                    Add(item);
            }
        }

        /// <summary>
        /// Add a typed SchemaFormat object to the collection
        /// </summary>
        /// <param name="item"></param>
        public void Add(SchemaFormat item)
        {
            // A second Add of an equal item is ignored without any error.
            if (!List.Contains(item))
            {
                List.Add(item);
            }
        }

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public SchemaFormat this[Int32 index]
        {
            // XmlSerializer needs this Int32 indexer and the public Add to read and write the
            // collection.
            get { return (SchemaFormat)List[index]; }
            // Assignment through the indexer skips the duplicate check that Add makes.
            set { List[index] = value; }
        }

        #region IEnumerable<SchemaFormat> Members

        /// <summary>
        /// Gets the Enumerator
        /// </summary>
        /// <returns></returns>
        public new IEnumerator<SchemaFormat> GetEnumerator()
        {
            // Hides the non-generic CollectionBase enumerator; foreach on a SchemaFormatCollection
            // variable uses this typed one.
            foreach (SchemaFormat item in this.List)
                yield return item;
        }

        #endregion

        /// <summary>
        /// Override the string implementation
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("Count = {0}", List.Count);
        }
    }
}
