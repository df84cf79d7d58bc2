using Hyperion.Common.UnitOfWork;


namespace Hyperion.Common.IoC.Castle.Factory
{
    /// <summary>
    /// T alone picks the type to resolve. Each call passes the unit of work, so repositories built
    /// with the same one share its session and transaction.
    /// </summary>
    public interface IRepositoryFactory
    {
        /// <summary>
        /// Returns a Repository instance. The repository type is specified by 
        /// the generic type T.  The App.config must contain a definition for a 
        /// the generic type T. For example if T is defined as an IDmpRepository 
        /// which inherits from Repository then the App.config should contain a defintion
        /// for IDmpRepository.
        /// </summary>
        /// <typeparam name="T">Repository type.</typeparam>
        ///<param name="unitOfWork">Unit of work</param>
        ///<returns>Repository instance</returns>
        T GetRepository<T>(IUnitOfWork unitOfWork);
    }
}
