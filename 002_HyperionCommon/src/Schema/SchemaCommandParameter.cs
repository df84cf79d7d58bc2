using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// One parameter of a command: the parameter's id and how the command uses it. Written as a
    /// Parameter element inside a command's Parameters; the XML type name differs from
    /// SchemaParameter's so both can live in one schema.
    /// </summary>
    [XmlType("CommandParameter")]
    public class SchemaCommandParameter
    {
        [XmlElement("Id")]
        public int Id { get; set; }

        [XmlElement("Required")]
        public bool Required { get; set; }

        [XmlElement("ReadOnly")]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// True when this parameter is the array offset of another parameter.
        /// </summary>
        [XmlElement("Offset")]
        public bool Offset { get; set; }

        [XmlElement("OffsetParameterId")]
        public int OffsetParameterId { get; set; }

        public SchemaCommandParameter()
        {
            Id = 0;
            Required = false;
            ReadOnly = false;
            Offset = false;
            OffsetParameterId = 0;
        }
    }
}
