using System;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Represents the status of a system event
    /// </summary>
    [XmlRoot("SystemEventStatus"), XmlType("SystemEventStatus")]
    public class SchemaSystemEventStatus
    {
        /// <summary>
        /// Gets/sets the status Id
        /// </summary>
        [XmlElement("Id")]
        public Int32 Id { get; set; }

        /// <summary>
        /// Gets/sets the descriptive text
        /// </summary>
        [XmlElement("Description")]
        public String Description { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public SchemaSystemEventStatus()
        {
            Id = 0;
            // Description starts as empty text so ToString does not return null for a new
            // instance.
            Description = "";
        }

        /// <summary>
        /// Override the string implementation
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Description;
        }
    }
}
