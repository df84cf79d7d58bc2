/*
 * Drives a PACE pressure controller over a serial port with line-based text commands. Each helper
 * writes a command taken from the PaceCommands table for the given model and module, then usually
 * reads one reply line through ReadPressureGaugeResponse, which returns an empty string instead of
 * throwing on timeouts and read errors. Callers identify the model with GetGaugeVersion, list
 * modules with GetGaugeModules, then set units, output pressure, output control or tare per
 * module. The SerialPort is shared state: several helpers open it on demand,
 * GetCurrentPaceModuleUnit and ReadPressure close it on exit, and many temporarily change its
 * ReadTimeout and restore it afterwards.
 */
using log4net;
using PCAT.Core;
using PCAT.Core.Extensions;
using PCAT.Core.Exceptions;
using PCAT.Logging;
using PCAT.Settings;
using PCAT.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using static PCAT.PressureGauge.PaceCommands;

namespace PCAT.PressureGauge
{
    public static class PressureGaugeHelper
    {
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Sends the set-unit command to modules 1 to moduleCount in turn without reading any
        /// reply; for moduleCount 3 that is three writes and about 600 ms of sleeps. An unsupported
        /// unit is logged and the method returns before touching the port.
        /// </summary>
        public static void SetUnitOfMeasurementForAllModules(SerialPort port, PressureGaugeModel model, int moduleCount, UnitOfMeasurementId unitOfMeasurement)
        {
            if (!GAUGE_UNITS_OF_MEASUREMENT.ContainsKey(unitOfMeasurement))
            {
                _logger.WarnFormat("The connected pressure gauge does not support the selected unit of measurement: {0}", unitOfMeasurement);
                ScreenLogger.WriteLine("The connected pressure gauge does not support the selected unit of measurement: {0}", unitOfMeasurement);
                return;
            }

            try
            {
                if (!port.IsOpen)
                    port.Open();

                for (int i=0; i < moduleCount; i++)
                {
                    // Gauge module numbers start at 1, hence i + 1; the unit is sent as the
                    // gauge's own token looked up in GAUGE_UNITS_OF_MEASUREMENT.
                    string command = string.Format(PaceCommands.Commands[model][CommandId.SetUnitOfMeasurementF], i + 1, GAUGE_UNITS_OF_MEASUREMENT[unitOfMeasurement]);
                    port.WriteLine(command);
                    Thread.Sleep(200);    // the reply from the gauge is immediate, however it still needs time internally to process the request as some of the sub command could be lengthy
                }
            }
            catch (Exception ex)
            {
                // Any failure, including opening the port, surfaces as PressureGaugeException with
                // the original as its inner exception.
                throw new PressureGaugeException("Failed to set gauge unit of measurement", ex);
            }
        }

        /// <summary>
        /// Single-module form of SetUnitOfMeasurementForAllModules: it uses module.Number directly
        /// and waits the same 200 ms without reading a reply. SetOutputPressure relies on it both
        /// to switch the module to millibar and to switch it back.
        /// </summary>
        public static void SetModuleUnitOfMeasurement(SerialPort port, PressureGaugeModel model, GaugeModule module, UnitOfMeasurementId unitOfMeasurement)
        {
            if (!GAUGE_UNITS_OF_MEASUREMENT.ContainsKey(unitOfMeasurement))
            {
                _logger.WarnFormat("The connected pressure gauge does not support the selected unit of measurement: {0}", unitOfMeasurement);
                ScreenLogger.WriteLine("The connected pressure gauge does not support the selected unit of measurement: {0}", unitOfMeasurement);
                return;
            }

            try
            {
                if (!port.IsOpen)
                    port.Open();

                string command = string.Format(PaceCommands.Commands[model][CommandId.SetUnitOfMeasurementF], module.Number, GAUGE_UNITS_OF_MEASUREMENT[unitOfMeasurement]);
                port.WriteLine(command);
                Thread.Sleep(200);    // the reply from the gauge is immediate, however it still needs time internally to process the request as some of the sub command could be lengthy
            }
            catch (Exception ex)
            {
                throw new PressureGaugeException("Failed to set gauge unit of measurement", ex);
            }
        }

        /// <summary>
        /// Reads one line with a temporary timeout in milliseconds (1000 by default) and puts the
        /// port's previous timeout back whatever happens. It never throws: a timeout or any read
        /// failure is logged and yields an empty string, so callers test for empty rather than
        /// catch.
        /// </summary>
        public static string ReadPressureGaugeResponse(SerialPort port, int readTimeOut = 1000)
        {
            int originalReadTimeout = port.ReadTimeout;

            try
            {
                port.ReadTimeout = readTimeOut;
                String response = port.ReadLine();

                // pressure gauge returns entire string with address rather than just it's numerical reading
                // (e.g. 'p1 -8.00' as opposed to '-8.00')

                // throw an exception if there is a communication error
                // return empty response if the pressure gauge did not respond
                // return a valid response otherwise

                // comms error means the instrument does not understand the command
                if (response.ToLower().Contains("comms error"))
                    throw new PressureGaugeCommsErrorException(response);

                return response;
            }
            catch (TimeoutException)
            {
                _logger.Error("Failed to read from pressure gauge; read timeout");
                ScreenLogger.WriteLine("Failed to read from pressure gauge; read timeout");
            }
            catch (Exception ex)
            {
                // This also catches the PressureGaugeCommsErrorException thrown above, so a
                // comms-error reply reaches the caller as an empty string after being logged.
                _logger.Error("Failed to read from pressure gauge", ex);
                ScreenLogger.WriteLine("Failed to read from pressure gauge; {0}", ex.Message);
            }
            finally
            {
                port.ReadTimeout = originalReadTimeout;
            }

            return string.Empty;
        }

        /// <summary>
        /// Sends the standard *IDN? identification query and matches the trimmed reply
        /// case-insensitively; pace6000 is tested first, then pace5000, then pace1000. It does not
        /// open the port itself, so on a closed port the write fails and the catch returns Unknown.
        /// </summary>
        public static PressureGaugeModel GetGaugeVersion(SerialPort port)
        {
            try
            {
                // Get the identification response from the gauge.
                port.WriteLine("*IDN?");

                string response = ReadPressureGaugeResponse(port);

                if (response.ToLower().Contains("comms error"))
                {
                    _logger.ErrorFormat("Failed to read from pressure gauge: {0}", response.Trim());
                    return PressureGaugeModel.Unknown;
                }

                // Pressure gauge did not respond to command
                if (string.IsNullOrEmpty(response))
                {
                    _logger.Error("Pressure gauge did not respond");
                    return PressureGaugeModel.Unknown;
                }

                response = response.Trim();
                string lower = response.ToLower();

                if (lower.Contains("pace6000"))
                    return PressureGaugeModel.Pace6000;
                else if (lower.Contains("pace5000"))
                    return PressureGaugeModel.Pace5000;
                else if (lower.Contains("pace1000"))
                    return PressureGaugeModel.Pace1000;
                else
                {
                    _logger.WarnFormat("Unsupported pressure gauge connected: {0}", response);
                    return PressureGaugeModel.Unknown;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and shown on screen, and the model falls back to Unknown
                // rather than propagating.
                _logger.Error(Strings.GaugeErrorReading, ex);
                ScreenLogger.WriteLine(Strings.GaugeErrorReadingFormat, ex.Message);
                ScreenLogger.WriteLine(Strings.GeneralReady);
                return PressureGaugeModel.Unknown;
            }
        }

        private static double CorrectForUnitChangedFromMbar(String currentUnit, double value)
        {
            switch (currentUnit)
            {
                case "mbar":
                    return value;
                case "bar":
                    return value * 1000;
                case "psi":
                    return value * 68.9476;
                case "pa":
                    return value * 0.01;
                default:
                    MessageBoxes.ErrorBox("Unexpected Unit set on the PACE device!");
                    return 0;
            }
        }

        /// <summary>
        /// Get the unit of measurement for a given pressure gauge module.
        /// </summary>
        /// <param name="port"></param>
        /// <param name="model"></param>
        /// <param name="selectedModule"></param>
        /// <returns></returns>
        public static UnitOfMeasurementId GetCurrentPaceModuleUnit(SerialPort port, PressureGaugeModel model, int selectedModule)
        {
            try
            {
                if (!port.IsOpen)
                    port.Open();

                //Query units of the selected module.
                //Returns '@p1 PSI' as a response

                string unitOfMeasurementCommand = new Helper().GetCommand(Commands_PACE.PACE6000_Get_Units, selectedModule);

                // The units query is built from the same command whatever the model, filled in
                // with selectedModule.
                port.WriteLine(unitOfMeasurementCommand);

                // we are reading until the termination character is reached.
                var response = ReadPressureGaugeResponse(port);

                if (response.ToLower().Contains("comms error"))
                {
                    _logger.ErrorFormat("Error reading unit of measurement from the connected gauge: {0}", response.Trim());
                    ScreenLogger.WriteLine("Error reading unit of measurement from connected gauge: {0}", response.Trim());
                    return UnitOfMeasurementId.Unknown;
                }

                // Pressure gauge did not respond to command
                if (string.IsNullOrEmpty(response))
                {
                    _logger.Error(Strings.GaugeNoPressureUnit);
                    ScreenLogger.WriteLine(Strings.GaugeNoPressureUnit);
                    return UnitOfMeasurementId.Unknown;
                }

                response = response.Trim();

                // The unit is the text after the first space, lowercased; for '@p1 PSI' that is
                // 'psi', giving Psi. A unit outside the six listed, or a reply with no space,
                // gives Unknown.
                int idx = response.IndexOf(' ');
                if (idx != -1)
                {
                    string unit = response.Substring(idx + 1).ToLower();
                    switch (unit)
                    {
                        case "psi":
                            return UnitOfMeasurementId.Psi;
                        case "pa":
                            return UnitOfMeasurementId.Pascal;
                        case "mpa":
                            return UnitOfMeasurementId.Megapascal;
                        case "mbar":
                            return UnitOfMeasurementId.Millibar;
                        case "kpa":
                            return UnitOfMeasurementId.Kilopascal;
                        case "bar":
                            return UnitOfMeasurementId.Bar;
                        default:
                            return UnitOfMeasurementId.Unknown;
                    }
                }
                else
                {
                    // Return unknown units
                    return UnitOfMeasurementId.Unknown;
                }

            }
            catch (Exception ex)
            {
                // Exceptions become Unknown, so callers such as ReadPressure and SetOutputPressure
                // carry on with an Unknown unit.
                _logger.Error(Strings.GaugeErrorReading, ex);
                ScreenLogger.WriteLine(Strings.GaugeErrorReadingFormat, ex.Message);
                ScreenLogger.WriteLine(Strings.GeneralReady);

                return UnitOfMeasurementId.Unknown;
            }
            finally
            {
                // The port is closed on every exit path, so a caller that keeps using it must
                // reopen it, as ReadPressure and SetModuleUnitOfMeasurement do.
                port.Close();
            }
        }   // end of GetCurrentPaceModuleUnit

        /// <summary>
        /// Reads one pressure value for a module. It first queries the module's unit, which closes
        /// the port. It then reopens the port with a 2000 ms read timeout, sends the model's read
        /// command and parses the text after the first space of the reply. The port is closed and
        /// its timeout restored on return.
        /// </summary>
        public static double ReadPressure(SerialPort port, PressureGaugeModel model, GaugeModule module)
        {
            string command = string.Empty;

            // Get current pressure gauge unit
            var originalModuleUnitOfMeasurement = GetCurrentPaceModuleUnit(port, model, module.Number);

            // set the read timeout and resposne timeout
            // the response sometimes takes a long time to come back
            int originalReadTimeout = port.ReadTimeout;

            try
            {
                port.Close();

                port.ReadTimeout = 2000;

                port.Open();

                // The PACE 1000 reads only the currently selected range, so the module's
                // Description is sent as the range, and the GetRange reply must contain it before
                // reading; this mirrors SelectPace1000Module.
                if (model == PressureGaugeModel.Pace1000)
                {
                    command = string.Format(PaceCommands.Commands[model][CommandId.SetRangeF], module.Description);
                    port.WriteLine(command);

                    port.WriteLine(PaceCommands.Commands[model][CommandId.GetRange]);
                    if (!port.ReadLine().Contains(module.Description))
                        throw new PressureGaugeException("Failed to set pressure gauge's module ");
                }

                // The PACE 1000 read command takes no module argument, while 5000 and 6000 take
                // module.Number. Any other model throws UnsupportedPressureGaugeException, which
                // is not caught here.
                switch (model)
                {
                    case PressureGaugeModel.Pace1000:
                        command = PaceCommands.Commands[PressureGaugeModel.Pace1000][CommandId.ReadPressure];
                        break;
                    case PressureGaugeModel.Pace5000:
                    case PressureGaugeModel.Pace6000:
                        command = string.Format(PaceCommands.Commands[model][CommandId.ReadPressureF], module.Number);
                        break;
                    default:
                        throw new UnsupportedPressureGaugeException(model);
                }

                port.WriteLine(command);

                // If this read times out it returns empty, and GetResponseValue then throws
                // ArgumentException, which passes through unwrapped because only TimeoutException
                // is caught below.
                var response = ReadPressureGaugeResponse(port);

                // PACE 5000 / PACE 6000 response regardless of command
                // @p1 10.01
                string pressure = GetResponseValue(response);

                try
                {
                    // double.Parse uses the current culture; a reply of '@p1 10.01' yields 10.01.
                    return double.Parse(pressure);
                }
                catch
                {
                    throw new PressureGaugeException("Failed to convert value read from pressure gauge. Value={0}", pressure);
                }
            }
            catch (TimeoutException)
            {
                // Only direct ReadLine timeouts, such as the PACE 1000 range check, arrive here;
                // they are rethrown as PressureGaugeException.
                throw new PressureGaugeException("Pressure gauge operation timed out");
            }
            finally
            {
                port.Close();
                port.ReadTimeout = originalReadTimeout;
            }
        }

        public static string GetResponseValue(string response)
        {
            if (string.IsNullOrEmpty(response))
                throw new ArgumentException("response cannot be empty");

            int idx = response.IndexOf(' ');
            if (idx != -1)
                return response.Substring(idx + 1);
            else
                throw new PressureGaugeException("Unrecognised response from pressure gauge: {0}", response.Trim());
        }

        /// <summary>
        /// Opens the port if needed and dispatches: the PACE 1000 lists its ranges in one reply,
        /// while the 5000 and 6000 are probed one module index at a time. Unknown and any other
        /// model throw.
        /// </summary>
        public static IList<GaugeModule> GetGaugeModules(SerialPort port, PressureGaugeModel model)
        {
            if (!port.IsOpen)
                port.Open();

            switch (model)
            {
                case PressureGaugeModel.Pace1000:
                    return GetPace1000Modules(port);
                case PressureGaugeModel.Pace5000:
                case PressureGaugeModel.Pace6000:
                    return EnumerateGaugeModules(port, model);
                case PressureGaugeModel.Unknown:
                default:
                    throw new UnsupportedPressureGaugeException(model);
            }
        }   // end of GetGaugeModules

        /// <summary>
        /// One catalogue query returns comma-separated entries, and only entries containing 'barg'
        /// (case-sensitive here) become modules. Module numbers are 1-based positions in the full
        /// list, so skipped entries still use up a number: with entries '"P1"' and '"5.0 barg"',
        /// the second gets Number 2.
        /// </summary>
        private static IList<GaugeModule> GetPace1000Modules(SerialPort port)
        {
            List<GaugeModule> modules = new List<GaugeModule>();

            //GPC submodule query: "QSM"
            string command = PaceCommands.Commands[PressureGaugeModel.Pace1000][CommandId.GetModules];
            port.WriteLine(command);

            // 1)1,#(P5} "barg"',"P4","P7","+/-4","P3","P1","P2","2.0 bara","5.0 barg"
            string response = ReadPressureGaugeResponse(port);

            // The reply must contain the command text with '?' removed; otherwise it is treated as
            // unrecognised and throws.
            if (response.Contains(command.Replace("?", string.Empty)))
            {
                int idx = response.IndexOf(' ');
                string[] entries = response.Substring(idx + 1).Split(',');
                int index = 1;
                foreach(string entry in entries)
                {
                    if (!entry.Contains("barg"))
                    {
                        index++;
                        continue;
                    }

                    GaugeModule module = new GaugeModule();
                    module.Number = index++;
                    module.Description = entry.Trim();

                    // Description keeps its surrounding quotes; dropping the first and last
                    // characters and the unit words leaves the number. For example, '"5.0 barg"'
                    // becomes '5.0 ', which double.Parse accepts with its trailing space.
                    string rangeText = module.Description.Substring(1, module.Description.Length - 2);
                    rangeText = rangeText.Replace("barg", string.Empty);
                    rangeText = rangeText.Replace("bara", string.Empty);
                    
                    module.Range = double.Parse(rangeText);
                    modules.Add(module);
                }
            }
            else
            {
                throw new PressureGaugeException("Unrecognised response from pressure gauge");
            }

            return modules;
        }

        /// <summary>
        /// Sends the catalogue command for module indexes 1, 2, 3 and so on until a read times out,
        /// using the configured catalogue timeout. Each barg entry in a reply becomes a module with
        /// that index, so one index may yield several modules. Models without pressure control are
        /// rejected.
        /// </summary>
        private static IList<GaugeModule> EnumerateGaugeModules(SerialPort port, PressureGaugeModel model)
        {
            bool done = false;
            List<GaugeModule> modules = new List<GaugeModule>();
            int originalReadTimeout = port.ReadTimeout;

            int moduleIdx = 1;
            port.ReadTimeout = ApplicationSettingsManager.Instance.PressureGaugeCatalogTimeout;

            if (!model.SupportsPressureControl())
                throw new UnsupportedPressureGaugeException(model);

            try
            {
                do
                {
                    string command = string.Format(PaceCommands.Commands[model][CommandId.CatalogSensorF], moduleIdx);
                    port.WriteLine(command);

                    try
                    {
                        string response = port.ReadLine().Trim();
                        // Lines not starting with ':INST:CAT' are discarded; the continue jumps to
                        // the loop test and skips moduleIdx++, so the same index is sent again.
                        if (response.StartsWith(":INST:CAT"))
                        {
                            int idx = response.IndexOf(' ');
                            if (idx != -1)
                            {
                                var submodules = response.Substring(idx + 1).Split(Constants.COMMA_SPLIT_CHARACTER, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string submodule in submodules)
                                {
                                    if (submodule.ToLower().Contains("barg"))
                                    {
                                        // Range strips the quotes and 'barg' before parsing, so
                                        // '"2.0barg"' gives 2.0.
                                        modules.Add(new GaugeModule { Description = submodule, Number = moduleIdx, Range = double.Parse(submodule.Replace("\"", string.Empty).Replace("barg", string.Empty)) });
                                    }
                                }
                            }
                            else
                            {
                                _logger.WarnFormat("Unrecognised response received from pressure gauge ({0}) while enumerating sensors: {1}", model, response);
                            }
                        }
                        else
                        {
                            // query the same module again
                            continue;
                        }
                    }
                    catch (TimeoutException)
                    {
                        // we're done
                        done = true;
                    }

                    moduleIdx++;
                } while (!done);
            }
            finally
            {
                port.ReadTimeout = originalReadTimeout;
            }

            return modules;
        }

        /// <summary>
        /// Turns output control on or off for one module and waits the configured settle time. It
        /// then reads the state back and throws if the state disagrees with the request.
        /// </summary>
        public static void SetOutputControl(SerialPort port, PressureGaugeModel model, GaugeModule module, PressureGaugeOutputState state)
        {
            if (!port.IsOpen)
                port.Open();

            // transmit command
            string command = string.Format(PaceCommands.Commands[model][CommandId.SetOutputStateF], module.Number, (state == PressureGaugeOutputState.On ? OUTPUT_STATE_ON : OUTPUT_STATE_OFF));
            port.WriteLine(command);

            Thread.Sleep(ApplicationSettingsManager.Instance.PressureGaugeOutputControlSettleTime);

            bool stateConfirmed = GetOutputControlStatus(port, model, module);
            if (state == PressureGaugeOutputState.On && !stateConfirmed)
                throw new PressureGaugeException("Failed to start output control on module {0}", module);
            else if (state == PressureGaugeOutputState.Off && stateConfirmed)
                throw new PressureGaugeException("Failed to stop output control on module {0}", module);
        }

        /// <summary>
        /// Get the output control status from the gauge.
        /// </summary>
        /// <param name="port"></param>
        /// <param name="model"></param>
        /// <param name="module"></param>
        /// <returns></returns>
        private static bool GetOutputControlStatus(SerialPort port, PressureGaugeModel model, GaugeModule module)
        {
            if (!port.IsOpen)
                port.Open();

            // The result is true only when the reply ends in '1'; an empty reply from a timeout
            // counts as off, so confirming On then fails while confirming Off succeeds.
            string command = string.Format(PaceCommands.Commands[model][CommandId.GetOutputStateF], module.Number);
            port.WriteLine(command);

            // this response should be equal to:
            /*
               :OUTP:MODE:P1 1 
             * where the last character indicates the state
            */
            string response = ReadPressureGaugeResponse(port);

            // the response should end in either a 1 or a 0
            if (!string.IsNullOrEmpty(response) && response.EndsWith("1"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Set the output pressure on the specified module of the pressure gauge.
        /// </summary>
        /// <param name="port"></param>
        /// <param name="module"></param>
        /// <param name="targetPressure"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static double SetOutputPressure(SerialPort port, PressureGaugeModel model, GaugeModule module, double targetPressure, int timeout = ApplicationSettings.DEFAULT_PRESSURE_GAUGE_SET_PRESSURE_TIMEOUT)
        {
            // Remembers the module's unit and switches it to millibar, then sends the setpoint. It
            // polls until a reading falls inside the tolerance band or the timeout in milliseconds
            // passes. It then averages readings over the stabilisation period and requires the
            // average to lie inside the same band.
            if (!port.IsOpen)
                port.Open();

            bool targetReached = false;
            double stablePressureSetting = 0.0;
            double minTargetPressureThreshold = 0.0;
            double maxTargetPressureThreshold = 0.0;

            // Get current module units
            UnitOfMeasurementId moduleCurrentUnit = UnitOfMeasurementId.Unknown;

            try
            {
                // This is Unknown if the query failed, and that value is what finally passes back
                // to SetModuleUnitOfMeasurement.
                moduleCurrentUnit = GetCurrentPaceModuleUnit(port, model, module.Number);

                // the client software requires millibar (as read from the pressure gauge module when preparing the test)
                // we need to convert back to the original unit after the end of the test.
                SetModuleUnitOfMeasurement(port, model, module, UnitOfMeasurementId.Millibar);

                // send request
                // NOTES:
                // 1) requested output pressure will be truncated to 3dp
                // 2) when output pressure is set to a setpoint beyond the limits of the gauge output pressure module,
                // it will set to offscale high/low
                string command = string.Format(PaceCommands.Commands[model][CommandId.SetPressureF], module.Number, targetPressure);
                port.WriteLine(command);

                Stopwatch sw = new Stopwatch();
                sw.Start();

                // continue polling target pressure until close enough to stablise set output pressure
                do
                {
                    // Each ReadPressure call re-queries the unit and reopens and closes the port,
                    // so one poll costs several round trips.
                    stablePressureSetting = PressureGaugeHelper.ReadPressure(port, model, module);

                    //Determine pressure setting range
                    if (targetPressure > 0)
                    {
                        // The band is plus or minus TargetPressureThreshold percent of the target:
                        // with a threshold of 2 and a target of 500 it runs from 490 to 510.
                        minTargetPressureThreshold = targetPressure - ((targetPressure / 100) * ApplicationSettingsManager.Instance.TargetPressureThreshold);
                        maxTargetPressureThreshold = targetPressure + ((targetPressure / 100) * ApplicationSettingsManager.Instance.TargetPressureThreshold);
                    }
                    else
                    {
                        // A percentage of zero would give an empty band. Targets at or below zero
                        // therefore use a fixed band of 50 either side, -50 to 50 for a target of 0.
                        minTargetPressureThreshold = targetPressure - 50;
                        maxTargetPressureThreshold = targetPressure + 50;
                    }

                    targetReached = (stablePressureSetting >= minTargetPressureThreshold && stablePressureSetting <= maxTargetPressureThreshold);

                    // The timeout check runs after the band test on every pass, so a reading
                    // inside the band still throws if the timeout has already elapsed on that
                    // pass.
                    if (sw.ElapsedMilliseconds >= timeout)
                        throw new PressureGaugeException("Failed to set target pressure for module {0} ({1}) in an acceptable time", module.Number, module);
                }
                while (!targetReached);

                // sample the target pressure for a period of time to ensure the pressure is stable
                // get the average of the values
                Stopwatch stabilisationStopwatch = new Stopwatch();
                IList<double> pressures = new List<double>();
                targetReached = false;

                // Read pressure until the stabilisation duration has elapsed
                stabilisationStopwatch.Start();
                // The do-while takes at least one sample, so Average never sees an empty list.
                do
                {
                    pressures.Add(ReadPressure(port, model, module));
                    Thread.Sleep(ApplicationSettingsManager.Instance.PressureGaugeStabalisationReadInterval);
                } while (stabilisationStopwatch.ElapsedMilliseconds < ApplicationSettingsManager.Instance.PressureGaugeStabalisationDuration);

                // Calculate the average based on the readings taken in the stablisation period duration
                double averagePressure = pressures.Average();

                // Confirm if the pressure in the stablisation period is within the threshold
                if (averagePressure < minTargetPressureThreshold || averagePressure > maxTargetPressureThreshold)
                    throw new PressureGaugeException("Failed to set target pressure for module {0} ({1}); the gauge could not reach the target pressure", module.Number, module);

                // return stabilised target pressure
                return averagePressure;
            }
            finally
            {
                // Restores the unit saved at the start on success and failure alike; if that unit
                // is not a key in GAUGE_UNITS_OF_MEASUREMENT, SetModuleUnitOfMeasurement only logs
                // a warning.
                SetModuleUnitOfMeasurement(port, model, module, moduleCurrentUnit);
            }
        }   //end of SetOutputPressure

        /// <summary>
        /// Selects a PACE 1000 range by its text and confirms it by checking that the GetRange
        /// reply contains that text; the check reads with the port's current ReadTimeout.
        /// </summary>
        public static void SelectPace1000Module(SerialPort port, string range)
        {
            if (!port.IsOpen)
                port.Open();

            var command = string.Format(PaceCommands.Commands[PressureGaugeModel.Pace1000][CommandId.SetRangeF], range);
            port.WriteLine(command);

            // verify
            port.WriteLine(PaceCommands.Commands[PressureGaugeModel.Pace1000][CommandId.GetRange]);
            if (!port.ReadLine().Contains(range))
                throw new PressureGaugeException("Failed to set pressure gauge's module ");
        }

        /// <summary>
        /// Sends a tare command, then polls the tare state about every 250 ms until the gauge
        /// reports 0, giving up with TimeoutException after the configured TareQueryTimeout. PACE
        /// 1000 commands take no module number, while 5000 and 6000 commands take module.Number.
        /// </summary>
        public static void TareModule(SerialPort port, PressureGaugeModel model, GaugeModule module)
        {
            string command = string.Empty;
            string queryCommand = string.Empty;

            switch (model)
            {
                case PressureGaugeModel.Pace1000:
                    command = PaceCommands.Commands[PressureGaugeModel.Pace1000][CommandId.TareSensor];
                    queryCommand = PaceCommands.Commands[PressureGaugeModel.Pace1000][CommandId.QueryTareState];
                    break;
                case PressureGaugeModel.Pace5000:
                case PressureGaugeModel.Pace6000:
                    command = string.Format(PaceCommands.Commands[model][CommandId.TareSensorF], module.Number);
                    queryCommand = string.Format(PaceCommands.Commands[model][CommandId.QueryTareStateF], module.Number);
                    break;
                default:
                    throw new UnsupportedPressureGaugeException(model);
            }


            if (!port.IsOpen)
                port.Open();

            // send TARE command
            port.WriteLine(command);
            Thread.Sleep(250);

            bool complete = false;
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // query until complete
            do
            {
                try
                {
                    // send query command
                    port.WriteLine(queryCommand);
                    Thread.Sleep(250);

                    // wait for response
                    string response = GetResponseValue(port.ReadLine().Trim());
                    // The reply value after the first space must parse as an integer equal to 0;
                    // any other value keeps polling. A reply with no space throws
                    // PressureGaugeException, which is not caught here.
                    int state = 0;
                    if (int.TryParse(response, out state) && state == 0)
                    {
                        sw.Stop();
                        ScreenLogger.WriteLine("Module TARE successfull");
                        complete = true;
                    }
                }
                catch (TimeoutException)
                {
                    // carry-on trying throughout the timeout period
                    ScreenLogger.WriteLine("Port read timeout; retrying...");
                }

                if (sw.ElapsedMilliseconds > ApplicationSettingsManager.Instance.TareQueryTimeout)
                    throw new TimeoutException();
            }
            while (!complete);
        }

    }
}
