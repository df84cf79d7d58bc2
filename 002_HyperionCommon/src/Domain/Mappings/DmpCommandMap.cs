/*
 * Maps a command as it is held for one dmp, keyed by the dmp and the command, with a status and a
 * Request value; the per-parameter statuses are saved and deleted with it.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpCommandMap : ClassMap<DmpCommand>
    {
        public const string TABLE_NAME = "DmpCommand";

        /// <summary>
        /// Columns of the key, which DmpStatus repeats.
        /// </summary>
        public static readonly string[] KEY_COLUMNS = { "DmpId", "CommandId" };

        public DmpCommandMap()
        {
            Table(TABLE_NAME);
            // DmpStatusMap's key reference reads this array, while its own KEY_COLUMNS repeats the
            // same names as literals, so the two must be changed together.
            CompositeId(x => x.Id)
                .KeyReference(k => k.Dmp, KEY_COLUMNS[0])
                .KeyReference(k => k.Command, KEY_COLUMNS[1]);
            Map(x => x.CommandStatus);
            Map(x => x.Request);
            HasMany(x => x.DmpStatus).KeyColumns.Add(KEY_COLUMNS).Inverse().Cascade.All();
        }
    }
}
