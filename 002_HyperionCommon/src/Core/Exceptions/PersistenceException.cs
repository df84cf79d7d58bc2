/*
 * Exception with no message, which NHibernateUnitOfWork throws when it is constructed with a null
 * session.
 */
using System;


namespace Hyperion.Common.Core.Exceptions
{
	public class PersistenceException : Exception
	{
        public PersistenceException()
            : base() {}
	}
}
