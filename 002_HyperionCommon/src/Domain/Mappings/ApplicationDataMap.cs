/*
 * Maps ApplicationData to its table with an id that the application assigns, the watchdog and
 * timezone values, and alert email text sized by the entity's own limit.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ApplicationDataMap : ClassMap<ApplicationData>
    {
        public const string TABLE_NAME = "ApplicationData";

        public ApplicationDataMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.ServiceWatchdog);
            Map(x => x.Timezone);
            Map(x => x.AlertEmailMessage).Length(ApplicationData.ALERT_EMAIL_MESSAGE_MAX_LENGTH);
        }
    }
}
