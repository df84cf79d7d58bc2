using Hyperion.Common.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Common.Communications
{
    /// <summary>
    /// This wraps the non-generic CollectionBase so callers can enumerate typed targets and use
    /// LINQ directly.
    /// </summary>
    public class CommunicationsTargetCollection : CollectionBase, IEnumerable<CommunicationsTarget>
    {
        public CommunicationsTargetCollection()
        {
            List.Clear();
        }

        /// <summary>
        /// Unlike Add, this constructor keeps duplicates. A null sequence throws here, while a null
        /// array passed to the params overload is ignored.
        /// </summary>
        public CommunicationsTargetCollection(IEnumerable<CommunicationsTarget> items)
        {
            foreach (var item in items)
                List.Add(item);
        }

        public CommunicationsTargetCollection(params CommunicationsTarget[] items)
        {
            if (items == null) return;

            foreach (var r in items)
                List.Add(r);
        }

        public IEnumerator<CommunicationsTarget> GetEnumerator()
        {
            foreach (CommunicationsTarget item in List)
                yield return item;
        }

        public void Add(CommunicationsTarget item)
        {
            // Duplicates are detected with the item's Equals, so the same target is stored once.
            if (!List.Contains(item))
                List.Add(item);
        }

        public void Add(params CommunicationsTarget[] items)
        {
            if (items == null) return;

            // Duplicates within the array itself are skipped as well, because each item is checked
            // against the growing list.
            foreach (var i in items)
                if (!List.Contains(i))
                    List.Add(i);
        }

        /// <summary>
        /// Retrieve a subset of the message recipients based on the communications method.
        /// For example, all the email based communication targets or only all the SMS based targets
        /// </summary>
        /// <param name="commsType">communications type</param>
        /// <returns>CommunicationsTargets</returns>
        public CommunicationsTargetCollection GetRecipientsByType(CommsType commsType)
        {
            // Keeps the original order and returns an empty collection when nothing matches. Items
            // are the same references, not copies.
            var filtered = List.Cast<CommunicationsTarget>().Where(l => l.CommsType == commsType);
            return new CommunicationsTargetCollection(filtered);
        }

        /// <summary>
        /// Check that the communications target list is empty
        /// </summary>
        /// <returns>(true) if the communications target list is empty, (false) if the list contains items</returns>
        public bool IsEmpty()
        {
            return List.Count == 0;
        }
    }
}
