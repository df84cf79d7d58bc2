using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using Hyperion.Common.Core;
using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Implements the IInactiveMessageRepository interface
    /// </summary>
    public class InactiveMessageRepository : NHibernateRepositoryBase<InactiveMessage>, IInactiveMessageRepository
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="unitOfWork"></param>
        public InactiveMessageRepository(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Add an inactive message to the data store
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="receivedAt"></param>
        /// <param name="commsType"></param>
        /// <param name="messageType"></param>
        /// <param name="receivedFrom"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public object Add(Int64 deviceId, DateTime receivedAt, CommsType commsType, MessageType messageType, String receivedFrom, String content)
        {
            // ProcessedAt is stamped with the current UTC time, while ReceivedAt is stored as the
            // caller gives it.
            return Create(new InactiveMessage()
            {
                DeviceId = deviceId,
                ReceivedAt = receivedAt,
                CommsType = commsType,
                MessageType = messageType,
                ProcessedAt = DateTime.UtcNow,
                ReceivedFrom = receivedFrom,
                Content = content
            });
        }

        /// <summary>
        /// Gets a list of inactive messages from the data store
        /// </summary>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="sortColumn"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public IList<InactiveMessage> GetMessages(Int32 currentPage, Int32 pageSize, String sortColumn, SortOrder sortOrder)
        {
            ISession session = _unitOfWork.Session;

            // currentPage is zero-based: page 3 with pageSize 10 skips 30 rows. sortColumn must
            // name a mapped InactiveMessage property, and any SortOrder other than Ascending sorts
            // descending.
            if (sortOrder == SortOrder.Ascending)
                return session.QueryOver<InactiveMessage>().OrderBy(Projections.Property(sortColumn)).Asc.Skip(currentPage * pageSize).Take(pageSize).List();
            else
                return session.QueryOver<InactiveMessage>().OrderBy(Projections.Property(sortColumn)).Desc.Skip(currentPage * pageSize).Take(pageSize).List();
        }

        /// <summary>
        /// Number of inactive messages in the data store
        /// </summary>
        public int GetInactiveMessageCount()
        {
            return _unitOfWork.Session.QueryOver<InactiveMessage>().RowCount();
        }
    }
}
