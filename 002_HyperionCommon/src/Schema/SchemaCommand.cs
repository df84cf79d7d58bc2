/*
 * One command from the system schema XML, with its id, access level, texts, parameters and access
 * methods. In the XML the id is written as hex text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Hyperion.Common.Schema
{
		[XmlRoot("Command")]
		[XmlType("Command")]
		public class SchemaCommand
		{
				[XmlElement("Id")]
				public string IdTranslator
				{
						// Writes "0x" followed by at least three hex digits: Id 1024 gives "0x400"
						// and Id 26 gives "0x01A". Larger ids use more digits.
						get { return string.Format("0x{0}", Id.ToString("X3")); }

						set
						{
								try
								{
										// Int32Converter accepts both decimal and "0x"-prefixed
										// hex, so "0x400" and "1024" both give 1024. Any failure
										// sets Id to 0.
										Id = (int)new Int32Converter().ConvertFromString(value);
								}
								catch
								{
										Id = 0;
								}
						}
				}

				/// <summary>
				/// The integer is not serialized itself. Only the text form from IdTranslator is
				/// written.
				/// </summary>
				[XmlIgnore]
				public int Id { get; set; }

				[XmlElement("AccessLevel")]
				public int AccessLevel { get; set; }

				[XmlElement("Name")]
				public string Name { get; set; }

				[XmlElement("Text")]
				public string Text { get; set; }

				[XmlElement("Description")]
				public string Description { get; set; }

				[XmlArrayItem ("Parameter")]
				[XmlArray("Parameters")]
				public List<SchemaCommandParameter> Parameters { get; set; }

				[XmlArray ("AccessMethods")]
				[XmlArrayItem ("AccessMethod")]
				public List<string> AccessMethods { get; set; }

				[XmlElement("IsRequest")]
				public Boolean IsRequest { get; set; }

				[XmlElement("IncomingOnly")]
				public Boolean IncomingOnly { get; set; }

				[XmlElement ("Custom")]
				public Boolean Custom { get; set; }

				public SchemaCommand()
				{
						Id				= 0;
						AccessLevel		= 0;
						Name			= "";
						Text			= "";
						Description		= "";
						Parameters		= new List<SchemaCommandParameter>();
						AccessMethods	= new List<string>();
						IncomingOnly	= false;
						Custom			= false;
				}

				public override string ToString()
				{
						return Name;
				}

				/// <summary>
				/// XmlSerializer calls this method by naming convention, so an empty parameter list
				/// writes no Parameters element.
				/// </summary>
				public bool ShouldSerializeParameters()
				{
						return Parameters.Count > 0;
				}

				public IList<int> GetAllParameterIds()
				{
						return (from p in this.Parameters select p.Id).ToList();
				}
		}
}
