#region

using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

#endregion

namespace Hyperion.Common.Repository
{
    public class DmpCommandRepository : NHibernateRepositoryBase<DmpCommand>, IDmpCommandRepository
    {
        public DmpCommandRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void DeleteDmpCommands(Dmp dmp)
        {
            // Matches by Dmp Id, so the passed instance need not be the loaded one. Each match is
            // loaded, then deleted singly.
            foreach (DmpCommand dmpCommand in Where(x => x.Id.Dmp.Id == dmp.Id))
                Delete(dmpCommand);
        }
    }
}
