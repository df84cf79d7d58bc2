using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    /// <summary>
    /// Maps a Sensor XML element. The serializer runs the constructor first, so children missing
    /// from the XML keep the values set there.
    /// </summary>
    [XmlRoot("Sensor")]
    [XmlType("Sensor")]
    public class SchemaSensor
    {
        /// <summary>
        /// Gets or sets the unique identifier of the Sensor element.
        /// </summary>
        [XmlElement("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the direction of the Sensor element.
        /// </summary>
        [XmlElement("Direction")]
        public string Direction { get; set; }

        /// <summary>
        /// Gets or sets the description of the Sensor element.
        /// </summary>
        [XmlElement("Description")]
        public string Description { get; set; }

        /// <summary>
        /// RangeLow and RangeHigh are whole numbers; both are 0 when absent.
        /// </summary>
        [XmlElement("RangeLow")]
        public int RangeLow { get; set; }

        [XmlElement("RangeHigh")]
        public int RangeHigh { get; set; }

        [XmlElement("ScaleFactor")]
        public float ScaleFactor { get; set; }

        [XmlElement("DecimalPlaces")]
        public int DecimalPlaces { get; set; }

        [XmlElement("UnitOfMeasurementId")]
        public int UnitOfMeasurementId { get; set; }

        [XmlElement("DataTypeId")]
        public int DataTypeId { get; set; }

        /// <summary>
        /// Initialises an instance of the Sensor class.
        /// </summary>
        public SchemaSensor()
        {
            Id = 0;
            Direction = "";
            Description = "";
            RangeLow = 0;
            RangeHigh = 0;
            // ScaleFactor is 1 rather than 0 when the element is absent.
            ScaleFactor = 1F;
            UnitOfMeasurementId = 0;
            DataTypeId = 0;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
