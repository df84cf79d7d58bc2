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
    }
}
