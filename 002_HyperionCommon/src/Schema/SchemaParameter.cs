using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Maps a Parameter XML element of the schema's Parameters: a device setting, the token it is
    /// sent under and the id of its data type.
    /// </summary>
    [XmlRoot("Parameter")]
    [XmlType("Parameter")]
    public class SchemaParameter
    {
        [XmlElement("Id")]
        public int Id { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Token")]
        public string Token { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        [XmlElement("DataTypeId")]
        public int DataTypeId { get; set; }

        /// <summary>
        /// True when the value is sent in quotes.
        /// </summary>
        [XmlElement("Enclose")]
        public bool Enclose { get; set; }

        [XmlElement("Array")]
        public bool Array { get; set; }

        [XmlElement("ArrayLength")]
        public int ArrayLength { get; set; }

        [XmlElement("ArrayIncrement")]
        public int ArrayIncrement { get; set; }

        /// <summary>
        /// Elements absent from the XML keep these values; ArrayIncrement is 1, as for a new
        /// Parameter entity.
        /// </summary>
        public SchemaParameter()
        {
            Id = 0;
            Name = "";
            Token = "";
            Description = "";
            DataTypeId = 0;
            Enclose = false;
            Array = false;
            ArrayLength = 0;
            ArrayIncrement = 1;
        }
    }
}
