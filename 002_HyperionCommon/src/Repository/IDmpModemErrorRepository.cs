using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Repository providing access into the database for the DmpModemError entity; the base members
    /// are all it needs.
    /// </summary>
    public interface IDmpModemErrorRepository : IRepository<DmpModemError>, IReadOnlyRepository<DmpModemError>
    {
    }
}
