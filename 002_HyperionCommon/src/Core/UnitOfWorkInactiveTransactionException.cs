/*
 * Exception whose message always ends with the fixed text "Transaction is not active"; when the
 * caller supplies a message, it is put in front of that text.
 */
using System;

namespace Hyperion.Common.Core
{
    public class UnitOfWorkInactiveTransactionException : Exception
    {
        private const string INACTIVE_TRANSACTION_MESSAGE = @"Transaction is not active";

        public UnitOfWorkInactiveTransactionException()
            : base(INACTIVE_TRANSACTION_MESSAGE)
        {
        }

        /// <summary>
        /// Example: the message "Commit" gives "Commit: Transaction is not active".
        /// </summary>
        public UnitOfWorkInactiveTransactionException(string message)
            : base(string.Format("{0}: {1}", message, INACTIVE_TRANSACTION_MESSAGE))
        {
        }
    }
}
