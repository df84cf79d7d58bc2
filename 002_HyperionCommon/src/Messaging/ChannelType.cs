/*
 * Lists the kinds of IO channel, with Unknown as the zero default.
 */
namespace Hyperion.Common.Messaging
{
    public enum ChannelType
    {
        Unknown         = 0,
        I2C             = 1,
        AnalogueInput   = 2,
        AnaloguePressure= 3,
        DigitalInput    = 4,
        DigitalOutput   = 5
    }
}
