using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Maps a UserAction XML element: the UserActionId value and its description. Children missing
    /// from the XML keep the constructor values, 0 and "".
    /// </summary>
    [XmlRoot("UserAction")]
    [XmlType("UserAction")]
    public class SchemaUserAction
    {
        [XmlElement("Id")]
        public int Id { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        public SchemaUserAction()
        {
            Id = 0;
            Description = "";
        }
    }
}
