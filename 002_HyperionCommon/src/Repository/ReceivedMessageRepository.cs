/*
 * NHibernate repository for ReceivedMessage records, split by their Processed flag. The two Add
 * methods build the same record apart from that flag, stamp ProcessedAt with the current UTC time
 * and save through the base Create. Counts and paged lists come in processed and unprocessed
 * pairs. Both list methods go through one private query that filters on the flag before sorting
 * and paging.
 */
using System;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using System.Collections.Generic;
using NHibernate.Criterion;

namespace Hyperion.Common.Repository {
	public class ReceivedMessageRepository : NHibernateRepositoryBase<ReceivedMessage>, IReceivedMessageRepository {
		#region Constructor

		public ReceivedMessageRepository(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		#endregion

		#region IReceivedMessageRepository Members

		/// <summary>
		/// Stores the record with Processed set to true and returns whatever Create returns.
		/// </summary>
		public object AddProcessedCommand(Device device, Dmp dmp, DateTime receivedAt, CommsType commsType,
										 MessageType messageType, string receivedFrom, string content, string information) {
			var message = new ReceivedMessage {
				Device = device,
				Dmp = dmp,
				ReceivedAt = receivedAt,
				CommsType = commsType,
				MessageType = messageType,
				ProcessedAt = DateTime.UtcNow,
				ReceivedFrom = receivedFrom,
				Content = content,
				Processed = true,
                Information=information
			};

			return Create(message);
		}

		/// <summary>
		/// Same as AddProcessedCommand except that Processed is false; ProcessedAt is still set to
		/// the current time.
		/// </summary>
		public object AddUnprocessedCommand(Device device, Dmp dmp, DateTime receivedAt, CommsType commsType,
												MessageType messageType,
												string receivedFrom, string content, string additionalInformation) {
			var message = new ReceivedMessage {
				Device = device,
				Dmp = dmp,
				ReceivedAt = receivedAt,
				CommsType = commsType,
				MessageType = messageType,
				ProcessedAt = DateTime.UtcNow,
				ReceivedFrom = receivedFrom,
				Content = content,
				Processed = false,
				Information = additionalInformation,
			};

			return Create(message);
		}

		#endregion

		public int GetProcessedMessageCount()
		{
			// Counts only the rows whose Processed flag is true; the method below counts the rest.
			return _unitOfWork.Session.QueryOver<ReceivedMessage>().Where(x => x.Processed).RowCount();
		}

		public int GetUnprocessedMessageCount()
		{
			return _unitOfWork.Session.QueryOver<ReceivedMessage>().Where(x => !x.Processed).RowCount();
		}

		/// <summary>
		/// currentPage is zero-based. sortColumn must name a mapped ReceivedMessage property, and any
		/// SortOrder other than Ascending sorts descending.
		/// </summary>
		public IList<ReceivedMessage> GetProcessedMessages(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder)
		{
			return GetMessages(true, currentPage, pageSize, sortColumn, sortOrder);
		}

		/// <summary>
		/// Follows the same paging and sorting rules as GetProcessedMessages.
		/// </summary>
		public IList<ReceivedMessage> GetUnprocessedMessages(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder)
		{
			return GetMessages(false, currentPage, pageSize, sortColumn, sortOrder);
		}

		/// <summary>
		/// Filters on Processed before paging, so pages count only matching rows: page 1 with
		/// pageSize 20 skips the first 20 messages that match.
		/// </summary>
		private IList<ReceivedMessage> GetMessages(bool processed, int currentPage, int pageSize, string sortColumn, SortOrder sortOrder)
		{
			IQueryOver<ReceivedMessage, ReceivedMessage> query = _unitOfWork.Session.QueryOver<ReceivedMessage>().Where(x => x.Processed == processed);

			if (sortOrder == SortOrder.Ascending)
				return query.OrderBy(Projections.Property(sortColumn)).Asc.Skip(currentPage * pageSize).Take(pageSize).List();
			else
				return query.OrderBy(Projections.Property(sortColumn)).Desc.Skip(currentPage * pageSize).Take(pageSize).List();
		}
	}
}
