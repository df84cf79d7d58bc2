/*
 * Event data that pairs a pending message with the text reason it could not be sent.
 */
using System;

using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Communications
{
		public class CommunicationsSenderFailedEventArgs : EventArgs
		{
				public PendingMessage Message { get; protected set; }

				public string Reason { get; protected set; }

				/// <summary>
				/// Both values are stored exactly as given, null included.
				/// </summary>
				public CommunicationsSenderFailedEventArgs(PendingMessage message, string reason)
				{
						Message	= message;
						Reason	= reason;
				}
		}
}
