/*
 * Repository for message recipients, with a shortcut that builds a recipient from its separate
 * parts.
 */
using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Core;

namespace Hyperion.Common.Repository
{
		public class MessageRecipientRepository : NHibernateRepositoryBase<MessageRecipient>, IMessageRecipientRepository
		{
				public MessageRecipientRepository(IUnitOfWork unitOfWork)
						:	base(unitOfWork)
				{
						
				}
				
				/// <summary>
				/// Builds the MessageRecipient and passes it straight to the base Create.
				/// </summary>
				public void Add(CommsType commsType, string name, string address, bool receiveAllAlerts)
				{
						this.Create(new MessageRecipient(commsType, name, address, receiveAllAlerts));
				}
		}
}
