using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    public class ReadingRepository : NHibernateRepositoryBase<Reading>, IReadingRepository
    {
        public ReadingRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
    }
}
