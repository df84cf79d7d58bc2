using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace PCAT.Device
{
    /// <summary>
    /// The sensor schema table read from the file shipped with PCAT.
    /// </summary>
    public class SensorSchemaCollection
    {
        /// <summary>
        /// The schema file's name; it lies beside the program.
        /// </summary>
        public const string FILENAME = "SensorSchemas.json";

        /// <summary>
        /// Gets or sets the version of the schema table.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the sensors; a list, so that a grid can bind it.
        /// </summary>
        public List<SensorSchema> Sensors { get; set; }

        public SensorSchemaCollection()
        {
            Version = string.Empty;
            Sensors = new List<SensorSchema>();
        }

        /// <summary>
        /// Gets the sensor with the given address; throws KeyNotFoundException when there is none.
        /// </summary>
        public SensorSchema this[int address]
        {
            get
            {
                var sensor = Sensors.FirstOrDefault(x => x.Address == address);
                if (sensor == null)
                {
                    throw new KeyNotFoundException(string.Format("No sensor schema for address {0}", address));
                }

                return sensor;
            }
        }

        /// <summary>
        /// Gets the sensor whose address is the given decimal text, e.g. "72".
        /// </summary>
        public SensorSchema this[string address]
        {
            get { return this[int.Parse(address)]; }
        }

        /// <summary>
        /// Reads the schema table beside the program; throws when the file is missing or unreadable.
        /// </summary>
        public static SensorSchemaCollection Load()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FILENAME);

            return JsonConvert.DeserializeObject<SensorSchemaCollection>(File.ReadAllText(path));
        }
    }
}
