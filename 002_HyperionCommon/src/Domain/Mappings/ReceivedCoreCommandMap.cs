/*
 * Maps a received core command with an assigned id and receive and process times; sender, content
 * and information are all length-capped columns, unlike the unbounded text of ReceivedMessageMap.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReceivedCoreCommandMap : ClassMap<ReceivedCoreCommand>
    {
        public const string TABLE_NAME = "ReceivedCoreCommand";

        public ReceivedCoreCommandMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.ReceivedAt);
            Map(x => x.ProcessedAt);
            Map(x => x.ReceivedFrom).Length(ReceivedCoreCommand.RECEIVED_FROM_MAX_LENGTH);
            Map(x => x.Content).Length(ReceivedCoreCommand.CONTENT_MAX_LENGTH);
            Map(x => x.Information).Length(ReceivedCoreCommand.INFORMATION_MAX_LENGTH);
        }
    }
}
