// Stand-in for System.Device.Location.GeoCoordinate of the .NET Framework assembly System.Device,
// which Mono does not ship. It holds a latitude and a longitude and rejects values outside their
// ranges, as GpsPosition.ToGeoCoordinate's callers expect.
using System;

namespace System.Device.Location
{
    /// <summary>
    /// A geographical position in degrees.
    /// </summary>
    public class GeoCoordinate
    {
        private double _latitude;
        private double _longitude;

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a latitude outside -90..90 or a longitude outside
        /// -180..180.
        /// </summary>
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        /// <summary>
        /// Degrees, -90 to 90 inclusive.
        /// </summary>
        public double Latitude
        {
            get { return _latitude; }
            set
            {
                if (value > 90.0 || value < -90.0)
                {
                    throw new ArgumentOutOfRangeException("Latitude", "Argument must be in range of -90 to 90");
                }

                _latitude = value;
            }
        }

        /// <summary>
        /// Degrees, -180 to 180 inclusive.
        /// </summary>
        public double Longitude
        {
            get { return _longitude; }
            set
            {
                if (value > 180.0 || value < -180.0)
                {
                    throw new ArgumentOutOfRangeException("Longitude", "Argument must be in range of -180 to 180");
                }

                _longitude = value;
            }
        }
    }
}
