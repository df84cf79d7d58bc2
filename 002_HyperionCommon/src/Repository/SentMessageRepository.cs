using System;
using System.Collections.Generic;
using Hyperion.Common.Core;
using NHibernate;
using NHibernate.Criterion;
using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Implements the ISentMessageRepository interface
    /// </summary>
    public class SentMessageRepository : NHibernateRepositoryBase<SentMessage>, ISentMessageRepository
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="unitOfWork"></param>
        public SentMessageRepository(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Gets all SentMessages that are currently in the data store
        /// </summary>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="sortColumn"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public IList<SentMessage> GetSentMessages(Int32 currentPage, Int32 pageSize, String sortColumn, SortOrder sortOrder)
        {
            // currentPage is zero-based: page 2 with pageSize 20 skips 40 rows and returns rows 41
            // to 60. sortColumn must name a mapped SentMessage property. Any SortOrder other than
            // Ascending sorts descending.
            if (sortOrder == SortOrder.Ascending)
                return _unitOfWork.Session.QueryOver<SentMessage>().OrderBy(Projections.Property(sortColumn)).Asc.Skip(currentPage * pageSize).Take(pageSize).List();
            else
                return _unitOfWork.Session.QueryOver<SentMessage>().OrderBy(Projections.Property(sortColumn)).Desc.Skip(currentPage * pageSize).Take(pageSize).List();
        }

        /// <summary>
        /// Add a SentMessage to the data store
        /// </summary>
        /// <param name="to"></param>
        /// <param name="from"></param>
        /// <param name="subject"></param>
        /// <param name="content"></param>
        /// <param name="commsType"></param>
        /// <param name="messageType"></param>
        /// <param name="deviceId"></param>
        /// <param name="dmpId"></param>
        /// <returns></returns>
        public object AddSentMessage(String to,
                                     String from,
                                     String subject,
                                     String content,
                                     CommsType commsType,
                                     MessageType messageType,
                                     Int64 deviceId,
                                     Guid dmpId)
        {
            // Timestamp is always set to the current UTC time here; callers cannot supply it.
            return Create(new SentMessage()
            {
                Timestamp = DateTime.UtcNow,
                To = to,
                From = from,
                Subject = subject,
                Content = content,
                CommsType = commsType,
                MessageType = messageType,
                DeviceId = deviceId,
                DmpId = dmpId
            });
        }

        /// <summary>
        /// Number of sent messages in the data store
        /// </summary>
        public int GetMessageCount()
        {
            return _unitOfWork.Session.QueryOver<SentMessage>().RowCount();
        }
    }
}
