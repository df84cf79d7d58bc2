/*
 * The root of the system schema XML. It holds version and type attributes, plus collections of
 * data types, parameters, commands, units, sensors, user actions, status codes, events and roles.
 * It loads from a file or a stream through XmlSerializer and saves back to a file.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Hyperion.Common.Schema
{
		public class SystemSchema
		{
				public const string UNKNOWN				= "UNKNOWN";
				public const string BOOLEAN_TRUE		= "TRUE";
				public const string BOOLEAN_FALSE		= "FALSE";
				public const string EXTENDED_SCHEMA_TYPE	= "EXTENDED";
				public const string BASE_TYPE_STRING	= "STRING";
				public const string BASE_TYPE_INTEGER	= "INTEGER";
				public const string BASE_TYPE_DECIMAL	= "DECIMAL";
				public const string BASE_TYPE_ENUM		= "ENUM";
				public const string BASE_TYPE_DATE		= "DATE";

				[XmlAttribute(AttributeName = "version")]
				public string Version { get; set; }

				[XmlAttribute (AttributeName = "type")]
				public string Type { get; set; }

				[XmlIgnore]
				public Boolean IsExtended
				{
						get
						{
								// Upper-casing first makes the comparison case-insensitive, so
								// "Extended" and "extended" both count.
								return Type.ToUpper().CompareTo(EXTENDED_SCHEMA_TYPE) == 0;
						}
				}

				/// <summary>
				/// These properties carry no XML attributes, so each one is written as an element
				/// named after the property.
				/// </summary>
				public SchemaDataTypeCollection Types { get; set; }

				public SchemaParameterCollection Parameters { get; set; }

				public SchemaCommandCollection Commands { get; set; }

				public SchemaUnitOfMeasurementCollection UnitsOfMeasurement { get; set; }

				public SchemaSensorCollection Sensors { get; set; }

				public SchemaUserActionCollection UserActions { get; set; }

				public SchemaReadingStatusCodeCollection ReadingStatusCodes { get; set; }

				public SchemaSystemEventCollection SystemEvents { get; set; }

				public SchemaSystemEventStatusCollection SystemEventStatuses { get; set; }

				public SchemaRoleCollection Roles { get; set; }

				/// <summary>
				/// XmlSerializer runs this constructor before it fills the properties, so sections
				/// missing from the XML stay as empty collections rather than null.
				/// </summary>
				public SystemSchema()
				{
						Version							= string.Empty;
						Type							= string.Empty;
						Types							= new SchemaDataTypeCollection();
						Parameters						= new SchemaParameterCollection();
						Commands						= new SchemaCommandCollection();
						UnitsOfMeasurement				= new SchemaUnitOfMeasurementCollection();
						Sensors							= new SchemaSensorCollection();
						UserActions						= new SchemaUserActionCollection();
						ReadingStatusCodes 				= new SchemaReadingStatusCodeCollection();
						SystemEvents 					= new SchemaSystemEventCollection();
						SystemEventStatuses				= new SchemaSystemEventStatusCollection();
						Roles 							= new SchemaRoleCollection();
				}

				public static SystemSchema Load(string path)
				{
						SystemSchema result = null;

						// The file is opened read-only and is closed once deserialization returns
						// or throws.
						using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read))
						{
								result = SystemSchema.Load(fs);						
						}

						return result;
				}

				public static SystemSchema Load(Stream stream)
				{
						XmlSerializer serializer = new XmlSerializer(typeof(SystemSchema));

						// Malformed XML makes Deserialize throw InvalidOperationException.
						return serializer.Deserialize(stream) as SystemSchema;
				}

				public void Save(string filename)
				{
						XmlSerializer serializer = new XmlSerializer(typeof(SystemSchema));

						XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
						// Mapping the empty prefix to the empty namespace stops the serializer
						// from writing its xsi and xsd declarations on the root element.
						ns.Add("", "");

						// CreateText replaces any existing file with the same name.
						using (StreamWriter writer = File.CreateText(filename))
						{
								serializer.Serialize(writer, this, ns);
						}
				}

				/// <summary>
				/// Another naming-convention hook: a null or empty Type leaves the type attribute
				/// out of the output.
				/// </summary>
				public Boolean ShouldSerializeType()
				{
						if (!string.IsNullOrEmpty(this.Type))
						{
								return true;
						}

						return false;
				}
		}
}
