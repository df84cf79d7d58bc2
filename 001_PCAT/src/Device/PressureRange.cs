/*
 * Plain data holders for pressure values. PressureRange carries a lower and an upper bound.
 * PressureReading carries a value with its unit and a validity flag, and converts itself in place
 * through UnitOfMeasurementConverter.
 */
using PCAT.Core;
using PCAT.Logging;

namespace PCAT.Device
{
    public class PressureRange
    {
        public double Lower { get; set; }
        public double Upper { get; set; }

        public PressureRange()
        {
            Lower = Upper = 0.0f;
        }

        public override string ToString()
        {
            return string.Format("[{0}, {1}]", Lower, Upper);
        }
    }

    public class PressureReading
    {
        /// <summary>
        /// A shared, preset reading with Unknown unit, zero pressure and Valid false; the
        /// parameterless constructor produces the same values.
        /// </summary>
        public static readonly PressureReading Invalid = new PressureReading { Pressure = 0.0f, UnitOfMeasurement = UnitOfMeasurementId.Unknown, Valid = false };

        public UnitOfMeasurementId UnitOfMeasurement { get; set; }
        public double Pressure { get; set; }
        public bool Valid { get; set; }

        public PressureReading()
        {
            UnitOfMeasurement = UnitOfMeasurementId.Unknown;
            Pressure = 0.0f;
            Valid = false;
        }   // end of PressureReading

        public PressureReading(UnitOfMeasurementId unitOfMeasurement, double pressure, bool valid)
        {
            UnitOfMeasurement = unitOfMeasurement;
            Pressure = pressure;
            Valid = valid;
        }

        public override string ToString()
        {
            return string.Format("{0} {1} ({2})", Pressure, UnitOfMeasurement, Valid);
        }

        /// <summary>
        /// Converts the reading to the given unit of measurement.
        /// </summary>
        /// <param name="targetUnitOfMeasurement"></param>
        public void ConvertTo(UnitOfMeasurementId targetUnitOfMeasurement)
        {
            // The converter must see the old unit, so Pressure is converted before
            // UnitOfMeasurement is overwritten; swapping these two lines would convert from the
            // target unit to itself.
            Pressure = UnitOfMeasurementConverter.ConvertPressure(Pressure, UnitOfMeasurement, targetUnitOfMeasurement);
            UnitOfMeasurement = targetUnitOfMeasurement;
        }
    }
}
