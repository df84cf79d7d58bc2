/*
 * An XML-serializable list of schema commands. Add drops duplicates, and the class offers typed
 * indexing and typed enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
		[XmlRoot("Commands")]
		public class SchemaCommandCollection : CollectionBase, IEnumerable<SchemaCommand>
		{
				#region Constructors
				
				public SchemaCommandCollection()
				{
						
				}

				public SchemaCommandCollection (IEnumerable<SchemaCommand> items)
				{
						foreach (SchemaCommand item in items)
						{
								Add (item);
						}
				}
				#endregion

				public void Add (SchemaCommand item)
				{
						// Contains uses SchemaCommand's Equals, which SchemaCommand does not
						// override, so only the same instance counts as a duplicate.
						if (!List.Contains (item)) List.Add (item);
				}
				#region Object Implementation
				
				public SchemaCommand this[int index]
				{
						get { return (SchemaCommand)List[index]; }
						// Replaces the item at the index directly, without the duplicate check
						// that Add performs.
						set { List[index] = value; }
				}

				public override string ToString()
				{
						return string.Format("Count = {0}", List.Count);
				}
				#endregion

				public IEnumerator<SchemaCommand> GetEnumerator()
				{
						foreach (SchemaCommand item in List)
						{
								yield return item;
						}
				}
		}
}
