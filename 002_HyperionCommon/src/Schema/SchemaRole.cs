using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Maps a Role XML element with Id and Name children. Children missing from the XML keep the
    /// constructor values, 0 and "".
    /// </summary>
    [XmlRoot("Role")]
    [XmlType("Role")]
    public class SchemaRole
    {
        [XmlElement("Id")]
        public int Id { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        public SchemaRole()
        {
            Id = 0;
            Name = "";
        }
    }
}
