/*
 * Repository for the queue of PendingMessage rows. A message is added either whole or built from
 * separate field values, and GetPendingMessages fetches the ones whose ResendAt time has passed.
 * Both Add overloads return whatever the base Create returns.
 */
using System;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using System.Collections.Generic;

namespace Hyperion.Common.Repository
{
    public class PendingMessageRepository : NHibernateRepositoryBase<PendingMessage>, IPendingMessageRepository
    {
        public PendingMessageRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public object Add(string to, string from, string subject, string content, string sentByUsername, int retryCount, DateTime resendAt, CommsType commsType, MessageType messageType, long deviceId, Guid dmpId, bool isStatusCommand)
        {
            // The new message gets a fresh Guid from the PendingMessage constructor, and empty
            // strings end up stored as null by its setters.
            var pendingMessage = new PendingMessage
            {
                To = to,
                From = from,
                Subject = subject,
                Content = content,
                RetryCount = retryCount,
                ResendAt = resendAt,
                CommsType = commsType,
                MessageType = messageType,
                DeviceId = deviceId,
                DmpId = dmpId,
                IsStatusCommand = isStatusCommand
            };

            return Create(pendingMessage);
        }

        public object Add(PendingMessage pendingMessage)
        {
            return Create(pendingMessage);
        }

        /// <summary>
        /// At most maxMessages messages that are due to be sent (ResendAt not after now, UTC), oldest
        /// first.
        /// </summary>
        public IList<PendingMessage> GetPendingMessages(int maxMessages)
        {
            // The current time is taken once, in UTC, and used as the cutoff. A message with
            // ResendAt at 10:00 UTC qualifies at 10:00:05, and one exactly at the cutoff also
            // qualifies.
            DateTime now = DateTime.UtcNow;

            // Ordering comes before Take, so with maxMessages 10 and 25 messages due, the 10 with
            // the earliest ResendAt are returned.
            return _unitOfWork.Session.QueryOver<PendingMessage>()
                .Where(x => x.ResendAt <= now)
                .OrderBy(x => x.ResendAt).Asc
                .Take(maxMessages)
                .List();
        }
    }
}
