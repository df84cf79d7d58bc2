using System.Collections.Generic;

namespace PCAT.Core
{
    /// <summary>
    /// Converts pressure values between the supported units of measurement.
    /// </summary>
    public static class UnitOfMeasurementConverter
    {
        /// <summary>
        /// The amount of each unit in 1 mbar, e.g. 1 mbar equals 100 Pa and 0.001 bar.
        /// </summary>
        private static readonly Dictionary<UnitOfMeasurementId, double> PER_MILLIBAR = new Dictionary<UnitOfMeasurementId, double>
        {
            { UnitOfMeasurementId.Millibar, 1 },
            { UnitOfMeasurementId.Bar, 0.001 },
            { UnitOfMeasurementId.Psi, 0.0145038 },
            { UnitOfMeasurementId.Kilopascal, 0.1 },
            { UnitOfMeasurementId.Megapascal, 0.0001 },
            { UnitOfMeasurementId.Pascal, 100 }
        };

        /// <summary>
        /// Converts a pressure value from one unit to another, e.g. 1000 mbar gives 1 bar. A value
        /// whose unit, or target unit, is Unknown is returned unchanged.
        /// </summary>
        /// <param name="value">The pressure in the unit <paramref name="from"/></param>
        /// <param name="from">The unit of <paramref name="value"/></param>
        /// <param name="to">The unit to convert to</param>
        /// <returns>The pressure in the unit <paramref name="to"/></returns>
        public static double ConvertPressure(double value, UnitOfMeasurementId from, UnitOfMeasurementId to)
        {
            if (from == to || !PER_MILLIBAR.ContainsKey(from) || !PER_MILLIBAR.ContainsKey(to))
            {
                return value;
            }

            return value / PER_MILLIBAR[from] * PER_MILLIBAR[to];
        }
    }
}
