using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Represents a DataType loaded from the database
    /// </summary>
    [XmlRoot("Type"), XmlType("Type")]
    public class SchemaDataType
    {
        /// <summary>
        /// Gets/sets the type Id
        /// </summary>
        [XmlElement("Id")]
        public Int32 Id { get; set; }

        /// <summary>
        /// Gets/sets the type name
        /// </summary>
        [XmlElement("Name")]
        public String Name { get; set; }

        /// <summary>
        /// Gets/sets the base type if this is an inherited type
        /// </summary>
        [XmlElement("BaseType")]
        public String BaseType { get; set; }

        /// <summary>
        /// Gets/sets the default value for the type
        /// </summary>
        [XmlElement("Default")]
        public String Default { get; set; }

        /// <summary>
        /// Gets/sets the collection of rules
        /// </summary>
        public SchemaRuleCollection Rules { get; set; }

        /// <summary>
        /// Gets/sets the collection of rule formats
        /// </summary>
        public SchemaFormatCollection Formats { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public SchemaDataType()
        {
            // Both collections start empty rather than null, so XmlSerializer and
            // GetTypeRulesAsXmlString can fill or serialise them without checks.
            Rules = new SchemaRuleCollection();
            Formats = new SchemaFormatCollection();
        }

        /// <summary>
        /// Override the string implementation
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns null while Name is unset.
            return Name;
        }

        /// <summary>
        /// Gets the rules for this type as an xml string
        /// </summary>
        /// <param name="format">formats the result appropriately</param>
        /// <returns>the rules for this type otherwise an empty string</returns>
        public String GetTypeRulesAsXmlString(Boolean format = false)
        {
            // Uses the runtime type of Rules, so a derived collection is serialised with its own
            // members.
            var serializer = new XmlSerializer(Rules.GetType());

            var xmlNamespace = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer adding
            // xmlns:xsi and xmlns:xsd attributes.
            xmlNamespace.Add("", "");

            var settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = format;
            // No declaration is written, so the result is an XML fragment that can be embedded in
            // another document.
            settings.OmitXmlDeclaration = true;

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    // The XmlWriter is disposed before stringWriter is read, so all buffered
                    // output is flushed into the string.
                    serializer.Serialize(xmlWriter, Rules, xmlNamespace);
                }
                
                return stringWriter.ToString();
            }
        }
    }
}
