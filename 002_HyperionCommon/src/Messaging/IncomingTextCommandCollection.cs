/*
 * Typed wrapper over CollectionBase that adds and yields IncomingTextCommand items.
 */
using System.Collections;
using System.Collections.Generic;


namespace Hyperion.Common.Messaging
{
    public class IncomingTextCommandCollection : CollectionBase, IEnumerable<IncomingTextCommand>
    {
        public void Add(IncomingTextCommand command)
        {
            List.Add(command);
        }


        /// <summary>
        /// Hides the base untyped enumerator, so foreach yields IncomingTextCommand; each item is
        /// cast lazily as it is read.
        /// </summary>
        public new IEnumerator<IncomingTextCommand> GetEnumerator()
        {
            foreach (IncomingTextCommand command in List)
            {
                yield return command;
            }
        }
    }
}
