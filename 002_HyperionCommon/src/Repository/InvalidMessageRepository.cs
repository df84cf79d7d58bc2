/*
 * NHibernate repository for InvalidMessage records, working through the session of the unit of
 * work passed in. It pages and sorts the stored messages, counts them, and builds new ones and
 * saves them through the base Create, stamping ProcessedAt with the current UTC time.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using NHibernate.Criterion;

namespace Hyperion.Common.Repository {
    public class InvalidMessageRepository : NHibernateRepositoryBase<InvalidMessage>, IInvalidMessageRepository {
        #region Constructor

        public InvalidMessageRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork) {
        }

        #endregion

        /// <summary>
        /// currentPage is zero-based: page 2 with pageSize 25 skips 50 rows and takes up to 25.
        /// sortColumn must name a mapped InvalidMessage property, and any SortOrder other than
        /// Ascending sorts descending.
        /// </summary>
        public IList<InvalidMessage> GetMessages(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder) {
            ISession session = _unitOfWork.Session;
            if (sortOrder == SortOrder.Ascending) {
                return session.QueryOver<InvalidMessage>().OrderBy(Projections.Property(sortColumn)).Asc.Skip(currentPage * pageSize).Take(pageSize).List();
            }
            return session.QueryOver<InvalidMessage>().OrderBy(Projections.Property(sortColumn)).Desc.Skip(currentPage * pageSize).Take(pageSize).List();
        }

        #region IInvalidMessageRepository Members

        /// <summary>
        /// ReceivedAt comes from the caller, while ProcessedAt is set here at save time, so the two
        /// can differ. Returns whatever Create returns for the new record.
        /// </summary>
        public object Add(long deviceId, DateTime receivedAt, string receivedFrom, string content, string information,
                          CommsType commsType, MessageType messageType) {
            var msg = new InvalidMessage {
                DeviceId = deviceId,
                ReceivedAt = receivedAt,
                ProcessedAt = DateTime.UtcNow,
                ReceivedFrom = receivedFrom,
                Content = content,
                Information = information,
                CommsType = commsType,
                MessageType = messageType
            };

            return Create(msg);
        }

        #endregion

        /// <summary>
        /// Number of invalid messages in the data store
        /// </summary>
        public int GetInvalidMessageCount()
        {
            // Counts every stored invalid message, with no filter.
            return _unitOfWork.Session.QueryOver<InvalidMessage>().RowCount();
        }
    }
}
