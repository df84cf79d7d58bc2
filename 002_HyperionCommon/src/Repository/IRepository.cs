namespace Hyperion.Common.Repository
{
    using System.Collections.Generic;
    using Hyperion.Common.Core;

    /// <summary>
    /// Defines the interface to persistence
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public interface IRepository<TEntity> : IReadOnlyRepository<TEntity> where TEntity : AggregateRoot
    {
        /// <summary>
        /// Stores an entity
        /// </summary>
        object Create(TEntity entity);

        /// <summary>
        /// Creates a set of entities
        /// </summary>
        void Create(IEnumerable<TEntity> entities);

        /// <summary>
        /// Updates an entity
        /// </summary>
        void Update(TEntity entity);

        /// <summary>
        /// Deletes an entity
        /// </summary>
        void Delete(TEntity entity);

        /// <summary>
        /// Deletes a set of entities
        /// </summary>
        void Delete(IEnumerable<TEntity> entities);

        /// <summary>
        /// Creates or updates an entity
        /// </summary>
        void CreateOrUpdate(TEntity entity);
    }
}
