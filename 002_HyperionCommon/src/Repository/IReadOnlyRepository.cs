namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Hyperion.Common.Core;
    using NHibernate.Criterion;


    /// <summary>
    /// Defines a readonly interface to persistence
    /// - a subset of IRepository
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public interface IReadOnlyRepository<TEntity> where TEntity : AggregateRoot
    {
        /// <summary>
        /// Returns all entities
        /// </summary>
        IList<TEntity> All();

        /// <summary>
        /// Gets an entity by its primary key identifier
        /// </summary>
        TEntity Get(object id);

        /// <summary>
        /// Gets an entity by its primary key identifier
        /// </summary>
        TEntity Load(object id);

        /// <summary>
        /// Gets an entity by its key
        /// </summary>
        TEntity Get<TKey>(TKey key);

        /// <summary>
        /// Gets all entities matching the specified expression
        /// </summary>
        IList<TEntity> Where(Expression<Func<TEntity, bool>> expression);

        /// <summary>
        /// Gets all entities matching the specified query
        /// </summary>
        IList<TEntity> Where(QueryOver<TEntity> query);

        /// <summary>
        /// Gets the total number of entities
        /// </summary>
        long Count();
    }
}
