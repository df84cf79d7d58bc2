using System.Collections.Generic;
using Hyperion.Common.Core;

namespace Hyperion.Common.Messaging
{
    public static class MessagingConstants
    {
        /// <summary>
        /// Query-string keys an SMS gateway's callback must carry, by (int)SmsProviderId: sender,
        /// message text and timestamp. A provider without an entry throws KeyNotFoundException.
        /// </summary>
        public static readonly IDictionary<int, string[]> SMS_PROVIDER_TOKENS = new Dictionary<int, string[]>
        {
            { (int)SmsProviderId.WorldText, new[] { "mobile", "message", "timestamp" } },
            { (int)SmsProviderId.Valvitix, new[] { "Sender", "Content", "Timestamp" } }
        };
    }
}
