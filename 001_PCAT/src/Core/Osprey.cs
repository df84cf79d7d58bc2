using System;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using log4net;
using PCAT.Core.Extensions;
using PCAT.Device;

namespace PCAT.Core
{
    /// <summary>
    /// Operations on the connected device: pressure reads, the sensor configuration of the sensor
    /// configuration firmware, and what its version reply carries. Each opens the port when it is
    /// closed and closes it again.
    /// </summary>
    public static class Osprey
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const int RESPONSE_TIMEOUT = 1000;

        /// <summary>
        /// Reads a channel's pressure.
        /// </summary>
        /// <returns>the pressure in the unit the device gives; not Valid if the device gives none</returns>
        public static PressureReading ReadPressure(SerialPort port, int channel)
        {
            var response = OspreyCommandHelper.SendCommand(port, string.Format(Commands_Osprey.ReadChannelFormat, channel), RESPONSE_TIMEOUT);
            double pressure;

            if (!response.ContainsParameter("PRESSURE", true) || !response.ContainsParameter("UNIT", true)
                || !double.TryParse(response["PRESSURE"], NumberStyles.Float, CultureInfo.InvariantCulture, out pressure))
            {
                _logger.ErrorFormat("Failed to read pressure from channel {0}: {1}", channel, response.Response.Trim());
                return new PressureReading();
            }

            var unit = Enum.GetValues(typeof(UnitOfMeasurementId)).Cast<UnitOfMeasurementId>()
                .FirstOrDefault(x => string.Compare(x.GetAbbreviation(), response["UNIT"], true) == 0);

            return new PressureReading(unit, pressure, unit != UnitOfMeasurementId.Unknown);
        }

        /// <summary>
        /// How far the sensor reading is from the gauge's, also as a share of the sensor's range.
        /// </summary>
        /// <param name="gaugeReading">the gauge's pressure, in the unit of sensorReading</param>
        public static string CalculateErrorBand(SensorSchema schema, double gaugeReading, PressureReading sensorReading)
        {
            double error = sensorReading.Pressure - gaugeReading;
            double range = UnitOfMeasurementConverter.ConvertPressure(schema.MaxPressure, UnitOfMeasurementId.Millibar, sensorReading.UnitOfMeasurement);

            return string.Format("{0:+0.000;-0.000;0.000} {1} ({2:+0.000;-0.000;0.000} % of {3} {1})",
                error, sensorReading.UnitOfMeasurement.GetAbbreviation(), error / range * 100, range);
        }

        /// <summary>
        /// Reads the attached sensor's configuration.
        /// </summary>
        /// <returns>the configuration; Address 0 if the device does not give one</returns>
        public static SensorConfigurationData GetSensorCurrentConfiguration(SerialPort port)
        {
            var response = OspreyCommandHelper.SendCommand(port, Commands_Osprey.GetSensorStat, RESPONSE_TIMEOUT);
            var result = new SensorConfigurationData();

            try
            {
                result.SerialNumber = uint.Parse(response["SENSOR_SERIAL"], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                result.MaxPressure = double.Parse(response["MAX_PRESSURE"], CultureInfo.InvariantCulture);
                result.Pages = int.Parse(response["PAGES"], CultureInfo.InvariantCulture);
                result.Counts = int.Parse(response["COUNTS"], CultureInfo.InvariantCulture);
                result.Address = ushort.Parse(response["ADDRESS"], CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Failed to read the sensor configuration: {0}", response.Response.Trim()), ex);
                result.Address = 0;
            }

            return result;
        }

        /// <summary>
        /// Gives the attached sensor the schema sensor's address (one of its limited writes).
        /// </summary>
        /// <returns>true if the device reports the new address</returns>
        public static bool SetSensorConfiguration(SerialPort port, SensorConfigurationData current, SensorSchema target)
        {
            var response = OspreyCommandHelper.SendCommand(port, string.Format(Commands_Osprey.SetSensorAddressFormat, target.Address), RESPONSE_TIMEOUT);
            bool set = response.ContainsParameter("ADDRESS", true) && response["ADDRESS"] == target.Address.ToString(CultureInfo.InvariantCulture);

            _logger.InfoFormat("Sensor address 0x{0:X2} to 0x{1:X2}: {2}", current.Address, target.Address, set ? "set" : response.Response.Trim());

            return set;
        }

        /// <summary>
        /// The unit's serial number in its version reply (SERIAL=...), or empty.
        /// </summary>
        public static string GetSerialNumberFromResponse(string response)
        {
            var reply = new OspreyResponse(response);

            return reply.ContainsParameter("SERIAL", true) ? reply["SERIAL"] : string.Empty;
        }

        /// <summary>
        /// The firmware item of the unit's version reply as sent, e.g. "FIRMWARE=V1.23", or empty.
        /// </summary>
        public static string GetFirmwareVersionFromResponse(string response)
        {
            var reply = new OspreyResponse(response);

            return reply.ContainsParameter("FIRMWARE", true) ? string.Format("FIRMWARE={0}", reply["FIRMWARE"]) : string.Empty;
        }
    }
}
