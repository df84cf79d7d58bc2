using System.Collections.Generic;
using Hyperion.Common.Repository;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using NHibernate.Criterion;
using Hyperion.Common.Core;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Writes go to the unit of work and reads run on its session. The repository keeps no session
    /// of its own, so repositories that share one unit of work also share one session.
    /// </summary>
    public abstract class NHibernateRepositoryBase<TEntity> : IRepository<TEntity> where TEntity : AggregateRoot
    {
        #region ... Properties ...

        protected IUnitOfWork _unitOfWork;
        public IUnitOfWork UnitOfWork { 
                get { return _unitOfWork; }
        }

        #endregion

        public NHibernateRepositoryBase(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        #region ... IRepository<TEntity> Members ...

        public object Create(TEntity entity)
        {
            return _unitOfWork.Create(entity);
        }

        /// <summary>
        /// Entities are passed on one at a time. An empty sequence does nothing, and if one call
        /// throws, the entities before it have already been handed over.
        /// </summary>
        public void Create(IEnumerable<TEntity> entities)
        {
            foreach (TEntity entity in entities)
            {
                _unitOfWork.Create(entity);
            }
        }

        /// <summary>
        /// Update the specified entity. If the entity does not exist then
        /// add it.
        /// </summary>
        /// <param name="entity"></param>
        public void CreateOrUpdate(TEntity entity)
        {
            _unitOfWork.CreateOrUpdate(entity);
        }

        public void Update(TEntity entity)
        {
            _unitOfWork.Update(entity);
        }

        public void Delete(TEntity entity)
        {
            _unitOfWork.Delete(entity);
        }

        public void Delete(IEnumerable<TEntity> entities)
        {
            foreach (TEntity entity in entities)
            {
                _unitOfWork.Delete(entity);
            }
        }

        /// <summary>
        /// Returns a list of all entities of the given type.
        /// </summary>
        /// <returns></returns>
        public IList<TEntity> All()
        {
            // A QueryOver with no restrictions lists every row of the mapped type.
            IList<TEntity> entities =
                _unitOfWork.Session.QueryOver<TEntity>().List<TEntity>();
            return entities;

        }

        /// <summary>
        /// Gets an entity based on the provided ID. If the entity with the 
        /// desired ID cannot be found then a null object is returned.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TEntity Get(object id)
        {
            return _unitOfWork.Session.Get<TEntity>(id);
        }

        public TEntity Get<TKey>(TKey key)
        {
            return _unitOfWork.Session.Get<TEntity>(key);
        }

        /// <summary>
        /// Loads an entity based on the provided ID.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TEntity Load(object id)
        {
            // NHibernate's Load may return an uninitialised proxy without querying the database. A
            // missing row then shows up as an exception when the proxy is first used, not as null.
            return _unitOfWork.Session.Load<TEntity>(id);
        }

        #endregion

        #region ... IReadOnlyRepository<TEntity> Members ...

        /// <summary>
        /// Returns the row count, or -1 if the query throws. Callers must treat a negative result
        /// as a failure, not as zero rows.
        /// </summary>
        public long Count()
        {
            long tally = 0;

            try
            {
                tally = _unitOfWork.Session.QueryOver<TEntity>()
                                           .Select(Projections.RowCountInt64())
                                           .SingleOrDefault<long>();
            }
            catch
            {
                tally = -1;
            }

            return tally;
        }

        /// <summary>
        /// Executes the specified query against the current session and returns
        /// all those objects which fall within the condition set.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public IList<TEntity> Where(QueryOver<TEntity> query)
        {
            // The detached query is bound to this unit of work's session only when it runs, so the
            // same QueryOver can be reused with other sessions.
            return query.GetExecutableQueryOver(_unitOfWork.Session).List<TEntity>();
        }
        #endregion

        public override string ToString()
        {
            // The hash codes tell apart unit of work and session instances in logs, each formatted
            // as eight hex digits.
            return string.Format("{0} => UOW=0x{1:X8},Session=0x{2:X8}", GetType().ToString(),
                                 _unitOfWork.GetHashCode(), _unitOfWork.Session.GetHashCode());
        }

        /// <summary>
        /// Returns all entities matching the expression. It runs as a LINQ query, so it may follow
        /// references inside composite keys, such as x.Id.Dmp.Id.
        /// </summary>
        public IList<TEntity> Where(Expression<Func<TEntity, bool>> expression)
        {
            return _unitOfWork.Session.Query<TEntity>().Where(expression).ToList();
        }
    }
}
