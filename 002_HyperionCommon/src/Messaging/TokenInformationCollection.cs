using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// The supported tokens found in a text command's content, in the order they appear.
    /// </summary>
    public class TokenInformationCollection : CollectionBase, IEnumerable<TokenInformation>
    {
        /// <summary>
        /// Replaces the contents with each supported token found after the command's header, once
        /// per token, sorted by position. Each NextTokenStartIndex is the start of the token that
        /// follows it, or -1 for the last.
        /// </summary>
        public void CreateCollection(IncomingTextCommand command)
        {
            List.Clear();

            int contentIndex = command.GetTextCommandContentIndex();
            if (contentIndex == -1 || command.SupportedTokens == null)
            {
                return;
            }

            List<TokenInformation> found = new List<TokenInformation>();

            foreach (string token in command.SupportedTokens.Distinct())
            {
                TokenInformation information = new TokenInformation(token);
                if (information.GetTokenInformation(command.MessageTextUpper, contentIndex))
                {
                    found.Add(information);
                }
            }

            found = found.OrderBy(t => t.TokenStartIndex).ToList();

            for (int i = 0; i < found.Count; i++)
            {
                found[i].NextTokenStartIndex = (i + 1 < found.Count) ? found[i + 1].TokenStartIndex : -1;
                List.Add(found[i]);
            }
        }

        /// <summary>
        /// Hides the non-generic CollectionBase enumerator so foreach yields TokenInformation items
        /// directly.
        /// </summary>
        public new IEnumerator<TokenInformation> GetEnumerator()
        {
            foreach (TokenInformation information in List)
            {
                yield return information;
            }
        }
    }
}
