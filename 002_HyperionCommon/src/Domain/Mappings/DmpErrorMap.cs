/*
 * Maps an error reported by a dmp with a comb GUID that NHibernate generates, the timestamp, a
 * firmware version and error code of fixed length, and the owning dmp; its modem errors are saved
 * and deleted with it.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpErrorMap : ClassMap<DmpError>
    {
        public const string TABLE_NAME = "DmpError";

        public DmpErrorMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.GuidComb();
            Map(x => x.Timestamp);
            Map(x => x.FirmwareVersion).Length(DmpError.FIRMWARE_VERSION_LENGTH);
            Map(x => x.ErrorCode).Length(DmpError.ERROR_CODE_LENGTH);
            References(x => x.Dmp);
            HasMany(x => x.ModemErrors).Inverse().Cascade.All();
        }
    }
}
