/*
 * Holds one SensorHelper instance, shared program-wide through a static field.
 */
namespace PCAT
{
    class Globals
    {
        public static SensorHelper sensors = new SensorHelper();
    }
}
