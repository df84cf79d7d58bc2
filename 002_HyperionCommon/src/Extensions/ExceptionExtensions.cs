/*
 * Flattens an exception chain into a list of its messages, outermost first, by recursing through
 * InnerException.
 */
using System;
using System.Collections.Generic;

namespace Hyperion.Common.Extensions {
    public static class ExceptionExtensions {
        public static IList<string> UnrollMessages(this Exception exception) {
            var messages = new List<string>();
            GetMessage(exception, messages);
            return messages;
        }

        private static void GetMessage(Exception e, IList<string> messageList) {
            // A null exception adds nothing, so UnrollMessages(null) returns an empty list.
            if (e == null) return;

            messageList.Add(e.Message);

            // Follows InnerException only.
            if (e.InnerException != null) {
                GetMessage(e.InnerException, messageList);
            }
        }
    }
}
