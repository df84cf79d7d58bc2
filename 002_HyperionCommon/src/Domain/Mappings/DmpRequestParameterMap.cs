using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpRequestParameterMap : ClassMap<DmpRequestParameter>
    {
        /// <summary>
        /// Compiled into referencing assemblies as a literal; rebuild them after a change.
        /// </summary>
        public const string TABLE_NAME = "DmpRequestParameter";
    }
}
