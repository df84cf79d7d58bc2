/*
 * Pairs a CommsType with an address string, both read-only to outside callers. The constructor
 * rejects CommsType.Unknown and null or empty addresses. Equals, GetHashCode and ToString all use
 * both fields, so two targets with the same type and the same case-sensitive address are equal and
 * hash alike.
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Communications {
    public class CommunicationsTarget {
        public CommsType CommsType { get; protected set; }
        public string Address { get; protected set; }

        public CommunicationsTarget(CommsType commsType, string address) {
            if (commsType == CommsType.Unknown) throw new Exception("comms type is unkonwn");
            if (string.IsNullOrEmpty(address)) throw new Exception("address cannot be null or empty");

            CommsType = commsType;
            Address = address;
        }

        public override bool Equals(object obj) {
            var other = obj as CommunicationsTarget;
            return other != null && other.CommsType == CommsType && other.Address == Address;
        }

        public override int GetHashCode() {
            // XOR of both field hashes, consistent with Equals: equal type and address always give
            // equal hashes.
            return CommsType.GetHashCode() ^ Address.GetHashCode();
        }

        public override string ToString() {
            return string.Format("Type={0},Address={1}", CommsType, Address);
        }
    }
}
