namespace Hyperion.Common.UnitOfWork
{
    using System;
    using Hyperion.Common.Core;
    using NHibernate;

    /// <summary>
    /// Defines a unit of work which encapsulates the
    /// database access for a specific task.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Gets the NHibernate session associated with this unit of work.
        /// </summary>
        ISession Session { get; }

        /// <summary>
        /// Create an entity in the database
        /// </summary>
        /// <param name="entity">The entity to create</param>
        /// <returns>The primary key id</returns>
        object Create(AggregateRoot entity);

        /// <summary>
        /// Update an entity in the database
        /// </summary>
        /// <param name="entity">The entity to update</param>
        void Update(AggregateRoot entity);

        /// <summary>
        /// Delete an entity in the database
        /// </summary>
        /// <param name="entity">The entity to delete</param>
        void Delete(AggregateRoot entity);

        /// <summary>
        /// Create or update an entity in the database
        /// </summary>
        /// <param name="entity">The entity to create or update</param>
        void CreateOrUpdate(AggregateRoot entity);

        /// <summary>
        /// Commit this unit of work
        /// </summary>
        void Commit();

        /// <summary>
        /// Rollback this unit of work
        /// </summary>
        void Rollback();
    }
}
