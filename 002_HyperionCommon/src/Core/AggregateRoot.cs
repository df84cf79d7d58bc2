namespace Hyperion.Common.Core
{
    /// <summary>
    /// Base class for all aggregate roots; classes that are entry 
    /// points into aggregates
    /// </summary>
    public abstract class AggregateRoot
    {
        /// <summary>
        /// Carries no state; it only serves as the type constraint for repositories.
        /// </summary>
        protected AggregateRoot()
        {
        }
    }
}
