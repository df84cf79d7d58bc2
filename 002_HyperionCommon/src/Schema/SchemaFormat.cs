/*
 * A language and specification pair, read from the Format element of the schema XML.
 */
using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
		[XmlRoot("Format")]
		[XmlType ("Format")]
		public class SchemaFormat
		{
				[XmlElement ("Language")]
				public string Language { get; set; }

				[XmlElement ("Specification")]
				public string Specification { get; set; }

				/// <summary>
				/// Both values start as empty strings rather than null.
				/// </summary>
				public SchemaFormat()
				{
						Language = "";
						Specification = "";
				}

				public SchemaFormat (string language, string specification)
				{
						Language = language;
						Specification = specification;
				}

				public override string ToString()
				{
						// The values are joined with no spaces, as in
						// "Language=a,Specification=b".
						return string.Format("Language={0},Specification={1}", Language, Specification);
				}
		}
}
