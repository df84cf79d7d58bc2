using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class IoChannelMap : ClassMap<IoChannel>
    {
        public const string TABLE_NAME = "IoChannel";

        /// <summary>
        /// Description allows four times the length of Direction, 1024 against 256.
        /// </summary>
        public const int DIRECTION_MAX_LENGTH = 256;

        public const int DESCRIPTION_MAX_LENGTH = 1024;
    }
}
