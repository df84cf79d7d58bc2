/*
 * Holds a minimum, maximum and average reading as doubles; the parameterless constructor sets all
 * three to zero, and each stays settable afterwards.
 */
namespace Hyperion.Common.Core
{
    public class ReadingValue
    {
        public double Min { get; set; }

        public double Max { get; set; }

        public double Avg { get; set; }

        public ReadingValue()
        {
            Min = Max = Avg = 0;
        }

        public ReadingValue(double min, double max, double avg)
        {
            Min = min;
            Max = max;
            Avg = avg;
        }
    }
}
