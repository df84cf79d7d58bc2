using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Maps a ReadingStatusCode XML element with Id and Description children. Children missing from
    /// the XML keep the constructor values, 0 and "".
    /// </summary>
    [XmlRoot("ReadingStatusCode")]
    [XmlType("ReadingStatusCode")]
    public class SchemaReadingStatusCode
    {
        /// <summary>
        /// Gets or sets the unique identifier of the ReadingStatusCode element.
        /// </summary>
        [XmlElement("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the textual description of the ReadingStatusCode element.
        /// </summary>
        [XmlElement("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Initializes a new instance of the ReadingStatusCode class.
        /// </summary>
        public SchemaReadingStatusCode()
        {
            Id = 0;
            Description = "";
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
