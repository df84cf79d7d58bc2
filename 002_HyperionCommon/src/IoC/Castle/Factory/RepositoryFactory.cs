using Castle.Windsor;
using Hyperion.Common.Repository;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.IoC.Castle.Factory
{
    /// <summary>
    /// Defines the implementation for giving the ability to statically
    /// retrieve repositories across the DMS.
    /// </summary>
    public static class RepositoryFactory
    {
        // For ease of coding, we'll store the repository factory that has been
        // registered with the Castle framework and expose all of its functionality.
        private static IRepositoryFactory _instance;

        /// <summary>
        /// Get a concrete implementation of the <see cref="IRepositoryFactory"/>
        /// using the Castle Windsor framework.
        /// </summary>
        private static IRepositoryFactory Instance
        {
            get
            {
                // Resolved once and cached. IRepositoryFactory must be registered in the container
                // before the first repository is requested, or Resolve throws.
                if (_instance == null)
                {
                    _instance = CastleContainer.Instance.Resolve<IRepositoryFactory>();
                }

                return _instance;
            }
        }

        public static T GetRepository<T>(IUnitOfWork unitOfWork)
        {
            return Instance.GetRepository<T>( unitOfWork );
        }
    }
}
