using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class UnitOfMeasurementMap : ClassMap<UnitOfMeasurement>
    {
        /// <summary>
        /// Matches the entity name. These constants are public, so callers embed 256 and 50 at
        /// compile time.
        /// </summary>
        public const string TABLE_NAME = "UnitOfMeasurement";
        
        /// <summary>
        /// Maximum length of the name fields
        /// </summary>
        public const int NAME_MAX_LENGTH = 256;

        /// <summary>
        /// Maximum length of the abbreviation field
        /// </summary>
        public const int ABBREVIATION_MAX_LENGTH = 50;

        public UnitOfMeasurementMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name).Length(NAME_MAX_LENGTH);
            Map(x => x.Abbreviation).Length(ABBREVIATION_MAX_LENGTH);
        }
    }
}
