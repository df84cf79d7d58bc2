/*
 * XML-serialisable unit of measurement with Id, Name and Abbreviation elements; the constructor
 * sets them to 0 and empty strings, and ToString shows only the name.
 */
using System.Xml.Serialization;


namespace Hyperion.Common.Schema
{
    [XmlRoot("UnitOfMeasurement")]
    [XmlType("UnitOfMeasurement")]
    public class SchemaUnitOfMeasurement
    {
        [XmlElement("Id")]
        public int Id { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Abbreviation")]
        public string Abbreviation { get; set; }


        public SchemaUnitOfMeasurement()
        {
            Id = 0;
            Name = "";
            Abbreviation = "";
        }


        public override string ToString()
        {
            return Name;
        }
    }
}
