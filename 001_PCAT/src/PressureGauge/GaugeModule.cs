using PCAT.Core;
using PCAT.Core.Extensions;

namespace PCAT.PressureGauge
{
    /// <summary>
    /// Defines a pressure gauge module.
    /// </summary>
    public class GaugeModule
    {
        /// <summary>
        /// The double quotes are part of the value, so compare it only against the quoted form.
        /// </summary>
        public const string BAROMETER = "\"BAROMETER\"";
        /// <summary>
        /// Number 0 marks a module that has no number assigned yet.
        /// </summary>
        public const int INVALID_GAUGE_NUMBER = 0;

        /// <summary>
        /// Gets or sets the module number in the instrument.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the module description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the module's pressure range.
        /// </summary>
        public double Range { get; set; }

        /// <summary>
        /// Gets the module's range in millibar.
        /// </summary>
        public double RangeInMillibar
        {
            get
            {
                // Range is always treated as bar here, whatever UnitOfMeasurement holds. For
                // example, 0.35 becomes 350.
                return UnitOfMeasurementConverter.ConvertPressure(Range, UnitOfMeasurementId.Bar, UnitOfMeasurementId.Millibar);
            }
        }

        /// <summary>
        /// Gets or sets the next measurements unit of measurement.
        /// </summary>
        public UnitOfMeasurementId UnitOfMeasurement { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GaugeModule"/> class.
        /// </summary>
        public GaugeModule()
        {
            Number = INVALID_GAUGE_NUMBER;
            Description = string.Empty;
            Range = 0;
            UnitOfMeasurement = UnitOfMeasurementId.Bar;
        }

        /// <summary>
        /// Creates a text representation of the gauge.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var range = Range;
            var unit = UnitOfMeasurement;

            // Ranges below 1 are shown in millibar, so 0.35 prints as 350 with the millibar
            // abbreviation. Here too Range is treated as bar. A range of 2.5 prints as 2.5 with
            // the abbreviation of UnitOfMeasurement.
            if (range < 1)
            {
                range = UnitOfMeasurementConverter.ConvertPressure(Range, UnitOfMeasurementId.Bar,
                    UnitOfMeasurementId.Millibar);
                unit = UnitOfMeasurementId.Millibar;
            }

            return $"{range} {unit.GetAbbreviation()}";
        }
    }
}
