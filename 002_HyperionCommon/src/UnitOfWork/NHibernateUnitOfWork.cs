/*
 * Wraps one NHibernate session and the transaction it opens at construction. Repositories pass
 * entities through Create, Update, CreateOrUpdate and Delete, and the caller ends the work with
 * Commit or Rollback and then Dispose. The session and transaction are shared with anyone who
 * reads Session, Transaction or GetSession.
 */
using System;
using NHibernate;
using Hyperion.Common.Core;
using Hyperion.Common.Core.Exceptions;


namespace Hyperion.Common.UnitOfWork
{
    public class NHibernateUnitOfWork : IUnitOfWork, IDisposable
    {
        protected ISession _session;
        protected ITransaction _transaction;


        public ISession Session
        {
            get { return _session; }
            protected set { _session = value; }
        }


        public ITransaction Transaction
        {
            get { return _transaction; }
            protected set { _transaction = value; }
        }


        /// <summary>
        /// Rejects a null session with PersistenceException, then begins the transaction at once,
        /// so work starts inside a transaction.
        /// </summary>
        public NHibernateUnitOfWork(ISession session)
        {
            if (session == null)
            {
                throw new PersistenceException();
            }

            _session = session;

            if (_session != null)
            {
                _transaction = _session.BeginTransaction();
            }
        }


        /// <summary>
        /// Returns what Session.Save returns, which is the identifier NHibernate gives the entity.
        /// </summary>
        public object Create(AggregateRoot entity)
        {
            return _session.Save(entity);
        }


        public void Update(AggregateRoot entity)
        {
            _session.Update(entity);
        }


        public void CreateOrUpdate(AggregateRoot entity)
        {
            _session.SaveOrUpdate(entity);
        }


        public void Delete(AggregateRoot entity)
        {
            _session.Delete(entity);
        }


        /// <summary>
        /// Throws TransactionException when there is no transaction or it is no longer active, so a
        /// second Commit, or a Commit after Rollback, fails.
        /// </summary>
        public void Commit()
        {
            if (_transaction == null)
            {
                throw new TransactionException("Transaction is null");
            }

            if (!_transaction.IsActive)
            {
                throw new TransactionException("Transaction is not active");
            }

            _transaction.Commit();
        }


        public void Rollback()
        {
            if (_transaction == null)
            {
                throw new TransactionException("Transaction is null");
            }

            if (!_transaction.IsActive)
            {
                throw new TransactionException("Transaction is not active");
            }

            _transaction.Rollback();
        }


        /// <summary>
        /// Disposes the transaction before the session and clears both fields, so a second Dispose
        /// call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_transaction != null)
            {
                _transaction.Dispose();
                _transaction = null;
            }

            if (_session != null)
            {
                _session.Dispose();
                _session = null;
            }
        }


        public ISession GetSession()
        {
            return _session;
        }
    }
}
