/*
 * Reports whether both the key and the value of a string pair are non-null; empty strings still
 * count as valid.
 */
using System.Collections.Generic;

namespace Hyperion.Common.Extensions {
    public static class KeyValuePairExtensions {
        public static bool IsValid(this KeyValuePair<string, string> kvp) {
            if (kvp.Key == null || kvp.Value == null) return false;
            return true;
        }
    }
}
