using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Domain.Mappings
{
    /// <summary>
    /// The columns every note table shares. Each note map adds the reference to what it is a note
    /// on.
    /// </summary>
    public abstract class NoteBaseMap<TNote> : ClassMap<TNote> where TNote : NoteBase
    {
        protected NoteBaseMap(string tableName)
        {
            Table(tableName);
            Id(x => x.Id).GeneratedBy.GuidComb();
            Map(x => x.Created);
            Map(x => x.CreatedBy).Length(NoteBase.CREATED_BY_MAX_LENGTH);
            Map(x => x.Updated);
            Map(x => x.UpdatedBy).Length(NoteBase.UPDATED_BY_MAX_LENGTH);
            Map(x => x.Content).AsStringClob();
        }
    }
}
