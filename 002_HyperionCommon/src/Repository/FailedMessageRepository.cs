/*
 * Records messages that could not be sent as FailedMessage rows stamped with the current UTC time,
 * built either from separate fields or from a PendingMessage, and returns the result of the base
 * Create.
 */
using System;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;


namespace Hyperion.Common.Repository
{
    public class FailedMessageRepository : NHibernateRepositoryBase<FailedMessage>, IFailedMessageRepository
    {
        public FailedMessageRepository(IUnitOfWork unitOfWork) :
            base(unitOfWork)
        {
        }
 

        /// <summary>
        /// Builds the record straight from the arguments and returns whatever the base repository's
        /// Create returns for it.
        /// </summary>
        public object Add(string to, string from, string subject, string content, string sentByUsername, string reason, 
            CommsType commsType, MessageType messageType, long deviceId, Guid dmpId)
        {
            var failedMessage = new FailedMessage
            {
                Timestamp = DateTime.UtcNow,
                To = to,
                From = from,
                Subject = subject,
                Content = content,
                Reason = reason,
                CommsType = commsType,
                MessageType = messageType,
                DeviceId = deviceId,
                DmpId = dmpId
            };

            return Create(failedMessage);
        }


        /// <summary>
        /// Copies addressing, content, types and ids from the pending message, leaving out its
        /// RetryCount, ResendAt and IsStatusCommand; a null message throws NullReferenceException.
        /// </summary>
        public object Add(PendingMessage message, string reason)
        {
            var failedMessage = new FailedMessage
            {
                Timestamp = DateTime.UtcNow,
                To = message.To,
                From = message.From,
                Subject = message.Subject,
                Content = message.Content,
                Reason = reason,
                CommsType = message.CommsType,
                MessageType = message.MessageType,
                DeviceId = message.DeviceId,
                DmpId = message.DmpId
            };

            return Create(failedMessage);
        }
    }
}
