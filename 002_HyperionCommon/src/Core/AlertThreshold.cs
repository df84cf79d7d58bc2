/*
 * Holds a lower and an upper float bound; the parameterless constructor and Clear both set the
 * pair to zero.
 */
namespace Hyperion.Common.Core {
    public class AlertThreshold {
        public float Lower { get; set; }
        public float Upper { get; set; }

        public AlertThreshold() { Clear(); }

        public AlertThreshold(float lower, float upper) {
            Lower = lower;
            Upper = upper;
        }

        public void Clear() { Lower = Upper = 0; }
    }
}
