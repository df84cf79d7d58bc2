/*
 * A latitude and longitude pair held as single-precision floats. It has value equality, a matching
 * hash, and a conversion to GeoCoordinate.
 */
using System;

using System.Device.Location;

namespace Hyperion.Common.Core
{
		public class GpsPosition
		{
				public Single Latitude { get; set; }

				public Single Longitude { get; set; }

				public GpsPosition()
				{
						Latitude = 0.0f;
						Longitude = 0.0f;
				}
				
				public GpsPosition(Single latitude, Single longitude)
				{
						Latitude = latitude;
						Longitude = longitude;
				}

				public override string ToString()
				{
						return string.Format("{0}, {1}", Latitude, Longitude);
				}

				/// <summary>
				/// Two nulls are equal, and a null never equals a position. Otherwise both
				/// coordinates must match exactly as floats.
				/// </summary>
				public static bool operator ==(GpsPosition lhs, GpsPosition rhs)
				{
						if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
						{
								return ReferenceEquals(lhs, rhs);
						}

						return ((lhs.Latitude == rhs.Latitude) && (lhs.Longitude == rhs.Longitude));
				}

				public static bool operator !=(GpsPosition lhs, GpsPosition rhs)
				{
						if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
						{
								return !ReferenceEquals(lhs, rhs);
						}

						return ((lhs.Latitude != rhs.Latitude) || (lhs.Longitude != rhs.Longitude));
				}

				public override bool Equals(object obj)
				{
						// Any object that is not a GpsPosition becomes null here, so Equals
						// returns false for it.
						GpsPosition other = obj as GpsPosition;

						return this == other;
				}

				public override int GetHashCode()
				{
						return Latitude.GetHashCode() ^ Longitude.GetHashCode();
				}

				/// <summary>
				/// Both floats widen to double. GeoCoordinate throws for a latitude outside -90..90
				/// or a longitude outside -180..180.
				/// </summary>
				public GeoCoordinate ToGeoCoordinate()
				{
						return new GeoCoordinate(this.Latitude, this.Longitude);
				}
		}
}
