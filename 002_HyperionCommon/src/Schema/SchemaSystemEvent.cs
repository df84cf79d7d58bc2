/*
 * XML-serializable system event, read and written as a SystemEvent element holding Id, Description
 * and SystemEventStatusId. The constructor sets zeros and an empty description, and ToString
 * returns only the description.
 */
using System.Xml.Serialization;

namespace Hyperion.Common.Schema {
    [XmlRoot("SystemEvent")]
    [XmlType("SystemEvent")]
    public class SchemaSystemEvent {
        [XmlElement("Id")]
        public int Id { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        [XmlElement("SystemEventStatusId")]
        public int SystemEventStatusId { get; set; }
        
        public SchemaSystemEvent() {
            Id = 0;
            Description = "";
            SystemEventStatusId = 0;
        }

        public override string ToString() {
            return Description;
        }
    }
}
