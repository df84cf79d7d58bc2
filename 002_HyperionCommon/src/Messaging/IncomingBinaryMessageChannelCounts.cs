/*
 * Holds five channel counts for an incoming binary message. All of them start at zero, and their
 * setters are protected, so only this class or a subclass can change them.
 */
namespace Hyperion.Common.Messaging
{
    public class IncomingBinaryMessageChannelCounts
    {
        public int I2CCount { get; protected set; }

        public int AnalogueCount { get; protected set; }

        public int AnaloguePressureCount { get; protected set; }

        public int DigitalInputCount { get; protected set; }

        public int DigitalOutputCount { get; protected set; }

        public IncomingBinaryMessageChannelCounts()
        {
            I2CCount = 0;
            AnalogueCount = 0;
            AnaloguePressureCount = 0;
            DigitalInputCount = 0;
            DigitalOutputCount = 0;
        }
    }
}
