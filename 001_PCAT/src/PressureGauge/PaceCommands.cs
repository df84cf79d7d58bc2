/*
 * Holds the command text sent to Pace pressure gauges, keyed first by gauge model and then by a
 * model-independent command id, along with the unit and output-state tokens that fill those
 * commands' parameters. Ids ending in F are format templates: {0} takes a channel or value and {1}
 * a second value. A caller picks the template for the connected model and formats it before
 * sending. The Pace1000 table has only the commands without a channel index, so channel-specific
 * ids have no entry for that model.
 */
using PCAT.Core;
using System.Collections.Generic;

namespace PCAT.PressureGauge
{
    /// <summary>
    /// Provides a dictionary of commands to send to the Pace pressure gauge/controller
    /// </summary>
    public static class PaceCommands
    {
        /// <summary>
        /// Tokens for the {1} argument of SetOutputStateF; ":OUTP{0}:STAT {1}" formatted with 1 and
        /// OUTPUT_STATE_ON gives ":OUTP1:STAT ON".
        /// </summary>
        public const string OUTPUT_STATE_ON = "ON";
        public const string OUTPUT_STATE_OFF = "OFF";

        /// <summary>
        /// A dictionary of the unit of measurements supported by the Pace gauges.
        /// </summary>
        public static readonly Dictionary<UnitOfMeasurementId, string> GAUGE_UNITS_OF_MEASUREMENT = new Dictionary<UnitOfMeasurementId, string>
        {
            { UnitOfMeasurementId.Bar, "BAR" },
            { UnitOfMeasurementId.Kilopascal, "KPA" },
            { UnitOfMeasurementId.Megapascal, "MPA" },
            { UnitOfMeasurementId.Millibar, "MBAR" },
            { UnitOfMeasurementId.Pascal, "PA" },
            { UnitOfMeasurementId.Psi, "PSI" }
        };

        /// <summary>
        /// Ids are shared by every model. In Commands, each name ending in F maps to text with a
        /// {0} placeholder, and some also have {1}. The other ids map to text that is sent
        /// unchanged.
        /// </summary>
        public enum CommandId
        {
            GetUnitOfMeasurementF,
            SetUnitOfMeasurementF,
            GetModules,
            ReadPressure,
            SetRangeF,
            GetRange,
            CatalogSensorF,
            ReadPressureF,
            SetPressureF,
            SetOutputStateF,
            GetOutputStateF,
            TareSensor,
            QueryTareState,
            TareSensorF,
            QueryTareStateF,
        }

        /// <summary>
        /// The Pace5000 and Pace6000 tables hold identical entries. For example,
        /// Commands[Pace5000][SetPressureF] formatted with 2 and 10 gives ":SOUR2:PRES 10", and
        /// SetUnitOfMeasurementF formatted with 1 and the Bar entry of GAUGE_UNITS_OF_MEASUREMENT
        /// gives ":UNIT1:PRES BAR". Indexing with an id absent for that model, such as
        /// ReadPressureF on Pace1000, throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<PressureGaugeModel, Dictionary<CommandId, string>> Commands = new Dictionary<PressureGaugeModel, Dictionary<CommandId, string>>
        {
            {
                PressureGaugeModel.Pace1000,
                new Dictionary<CommandId, string>
                {
                    { CommandId.GetModules, ":INST:CAT?" },
                    { CommandId.GetUnitOfMeasurementF, ":UNIT{0}:PRES?" },
                    { CommandId.SetUnitOfMeasurementF, ":UNIT{0}:PRES {1}" },
                    { CommandId.ReadPressure, ":SENS?" },
                    { CommandId.SetRangeF, ":SENS:PRES:RANG {0}" },
                    { CommandId.GetRange, ":SENS:RANG?" },
                    { CommandId.TareSensor, ":CAL:PRES:ZERO:AUTO 1" },
                    { CommandId.QueryTareState, ":CAL:PRES:ZERO:AUTO?" }
                }
            },
            {
                PressureGaugeModel.Pace5000,
                new Dictionary<CommandId, string>
                {
                    { CommandId.GetModules, ":INST:CAT?" },
                    { CommandId.GetUnitOfMeasurementF, ":UNIT{0}:PRES?" },
                    { CommandId.SetUnitOfMeasurementF, ":UNIT{0}:PRES {1}" },
                    { CommandId.ReadPressure, ":SENS?" },
                    { CommandId.SetRangeF, ":SENS:PRES:RANG {0}" },
                    { CommandId.GetRange, ":SENS:RANG?" },
                    { CommandId.CatalogSensorF, ":INST:CAT{0}?" },
                    { CommandId.ReadPressureF, ":SENS{0}?" },
                    { CommandId.SetPressureF, ":SOUR{0}:PRES {1}" },
                    { CommandId.SetOutputStateF, ":OUTP{0}:STAT {1}" },
                    { CommandId.GetOutputStateF, ":OUTP{0}:STAT?" },
                    { CommandId.TareSensorF, ":CAL{0}:PRES:ZERO:AUTO 1" },
                    { CommandId.QueryTareStateF, ":CAL{0}:PRES:ZERO:AUTO?" }
                }
            },
            {
                PressureGaugeModel.Pace6000,
                new Dictionary<CommandId, string>
                {
                    { CommandId.GetModules, ":INST:CAT?" },
                    { CommandId.GetUnitOfMeasurementF, ":UNIT{0}:PRES?" },
                    { CommandId.SetUnitOfMeasurementF, ":UNIT{0}:PRES {1}" },
                    { CommandId.ReadPressure, ":SENS?" },
                    { CommandId.SetRangeF, ":SENS:PRES:RANG {0}" },
                    { CommandId.GetRange, ":SENS:RANG?" },
                    { CommandId.CatalogSensorF, ":INST:CAT{0}?" },
                    { CommandId.ReadPressureF, ":SENS{0}?" },
                    { CommandId.SetPressureF, ":SOUR{0}:PRES {1}" },
                    { CommandId.SetOutputStateF, ":OUTP{0}:STAT {1}" },
                    { CommandId.GetOutputStateF, ":OUTP{0}:STAT?" },
                    { CommandId.TareSensorF, ":CAL{0}:PRES:ZERO:AUTO 1" },
                    { CommandId.QueryTareStateF, ":CAL{0}:PRES:ZERO:AUTO?" }
                }
            }
        };
    }
}
