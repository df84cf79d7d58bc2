/*
 * Repository for ApplicationData that can also create a default record.
 */
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    public interface IApplicationDataRepository : IRepository<ApplicationData>, IReadOnlyRepository<ApplicationData>
    {
        ApplicationData CreateDefault();
    }
}
