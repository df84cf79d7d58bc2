using System;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;

namespace Hyperion.Common.Repository {
	public class ReceivedMessageRepository : NHibernateRepositoryBase<ReceivedMessage>, IReceivedMessageRepository {
		#region Constructor

		public ReceivedMessageRepository(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		#endregion

		#region IReceivedMessageRepository Members

		/// <summary>
		/// Both methods stamp ProcessedAt with the current UTC time, so only the Processed flag
		/// tells processed from unprocessed.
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
		/// Same fields as AddProcessedCommand, with Processed false; ReceivedAt comes from the
		/// caller.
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
	}
}
