namespace Hyperion.Common.Domain
{
    /// <summary>
    /// Common interface for domain entities
    /// </summary>
    /// <typeparam name="TKey">The key type of the entity</typeparam>
    public interface IEntityKey<TKey> 
    {
        /// <summary>
        /// TKey is unconstrained, so it may be a value type such as long or Guid.
        /// </summary>
        TKey Id { get; set; }
    }
}
