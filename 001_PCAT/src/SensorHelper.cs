using System.Collections.Generic;
using System.Linq;
using PCAT.Device;

namespace PCAT
{
    /// <summary>
    /// The names of the sensors known to PCAT, by bus address, from the sensor schema file.
    /// </summary>
    public class SensorHelper
    {
        public IEnumerable<SensorChannel> Sensors { get; private set; }

        public SensorHelper()
        {
            Sensors = SensorSchemaCollection.Load().Sensors
                .Select(x => new SensorChannel { Address = x.Address.ToString(), ChannelName = x.Name })
                .ToList();
        }
    }
}
