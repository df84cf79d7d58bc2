/*
 * Drives the device layer's static helpers, OspreyCommandHelper and Osprey, over a real serial
 * port to the device served by the shared DeviceStandIn fixture. Each test starts from a reset
 * device with a fresh, closed port. Tests change the device either by sending commands through
 * Send or by editing its state through Change. They then check both what the helpers return and
 * whether each helper leaves the port open or closed.
 */
using System;
using PCAT.Core;
using Xunit;

namespace PCAT.Tests
{
    /// <summary>
    /// The device layer (OspreyCommandHelper, Osprey) against the device stand-in on its pty.
    /// </summary>
    [Collection("device")]
    public class DeviceLayerTests : IClassFixture<DeviceStandIn>, IDisposable
    {
        private readonly DeviceStandIn _device;
        private readonly System.IO.Ports.SerialPort _port;

        public DeviceLayerTests(DeviceStandIn device)
        {
            _device = device;
            // xUnit shares one DeviceStandIn across the whole class, so without this reset a
            // changed country, wiped calibration or removed "mca" from one test would leak into
            // the next.
            _device.Reset();
            // A new port per test, released in Dispose, so a port left open by a failing test
            // cannot block the next one.
            _port = device.CreatePort();
        }

        public void Dispose()
        {
            _port.Dispose();
        }

        /// <summary>
        /// Opens the port for one command and closes it in the finally block even if the read
        /// throws, so every test can assume the port starts closed. The 1000 ms is the longest
        /// ReadResponse waits for the reply.
        /// </summary>
        private string Send(string command)
        {
            _port.Open();
            try
            {
                _port.WriteLine(command);
                return OspreyCommandHelper.ReadResponse(_port, 1000);
            }
            finally
            {
                _port.Close();
            }
        }

        [Fact]
        public void ReadResponseGivesOneReplyAndAnEmptyTextWhenNothingComes()
        {
            // After a single command, only that command's reply comes back, so nothing is left
            // queued for the read below.
            Assert.StartsWith("CSS,FE0,", Send(Commands_Osprey.Osprey_Firmware_Version));

            _port.Open();
            var started = DateTime.UtcNow;
            // With nothing sent, ReadResponse gives an empty string rather than throwing.
            Assert.Equal(string.Empty, OspreyCommandHelper.ReadResponse(_port, 300));
            // The 250–2000 ms band shows it waits about its 300 ms timeout before giving up, with
            // room for a slow machine.
            Assert.InRange((DateTime.UtcNow - started).TotalMilliseconds, 250, 2000);
            _port.Close();
        }

        [Fact]
        public void ReadPressureGivesTheBenchPressureOfAChannelAndNoValidReadingWithoutOne()
        {
            _device.Bench = 1234.5;

            // ReadPressure is handed a closed port and opens and closes it itself, as the IsOpen
            // check below shows.
            var reading = Osprey.ReadPressure(_port, 1);

            Assert.True(reading.Valid);
            Assert.Equal(UnitOfMeasurementId.Millibar, reading.UnitOfMeasurement);
            // The Bench value of 1234.5 comes back in millibar, checked to within ±0.1.
            Assert.InRange(reading.Pressure, 1234.4, 1234.6);
            Assert.False(_port.IsOpen);

            // With "mca" off, channel 2 has nothing behind it, and ReadPressure reports that
            // through Valid rather than an exception.
            _device.Change(state => state["mca"] = false);
            Assert.False(Osprey.ReadPressure(_port, 2).Valid);
        }

        [Fact]
        public void IsInFactoryModeFollowsTheDeviceAndLeavesThePortAsItFoundIt()
        {
            // Called on a closed port, the check opens it and closes it again. Called on a port
            // the caller opened, it leaves it open. The device starts in factory mode after Reset.
            Assert.True(OspreyCommandHelper.IsInFactoryMode(_port));
            Assert.False(_port.IsOpen);

            Send(string.Format(Commands_Osprey.FactoryModeFormat, "OFF"));
            _port.Open();
            Assert.False(OspreyCommandHelper.IsInFactoryMode(_port));
            Assert.True(_port.IsOpen);
            _port.Close();
        }

        [Fact]
        public void GetLocaleGivesTheCountryTheDeviceWasSetTo()
        {
            // The serial number passed in does not change the answer here; the locale comes from
            // the device's reply, and after Reset that is "UK".
            Assert.Equal("UK", OspreyCommandHelper.GetLocale(_port, "02312345"));

            // The set command's reply already carries the new COUNTRY, and a later GetLocale reads
            // the same value back from the device.
            var reply = new OspreyResponse(Send(string.Format(Commands_Osprey.SetCountryFormat, "USA")));
            Assert.Equal("USA", reply["COUNTRY"]);
            Assert.Equal("USA", OspreyCommandHelper.GetLocale(_port, "02312345"));
        }

        [Fact]
        public void ReadOspreyCalInfoTellsCalibratedNotCalibratedAndUnknown()
        {
            // ReadOspreyCalInfo returns three outcomes: true when calibrated, false when not, and
            // null when the channel gives no answer. calInfo holds the reply's fields in every
            // case.
            string[] calInfo;

            Assert.True(OspreyCommandHelper.ReadOspreyCalInfo(_port, 1, out calInfo));
            // The fifth field names the channel the information is for.
            Assert.Equal("CH=1", calInfo[4]);

            // Wiping the donor sensor clears channel 1's calibration, so the same call now gives
            // false.
            Send("DONOR_SENSOR_WIPE");
            Assert.False(OspreyCommandHelper.ReadOspreyCalInfo(_port, 1, out calInfo));

            _device.Change(state => state["mca"] = false);
            // Channel 3 needs "mca"; with it off, the result is null rather than false.
            Assert.Null(OspreyCommandHelper.ReadOspreyCalInfo(_port, 3, out calInfo));
        }

        [Fact]
        public void AThresholdSetIsTheOneReadBack()
        {
            // Thresholds are set per type; the exact equality on read-back shows a two-decimal
            // value like -50.25 survives the round trip unrounded.
            Assert.True(OspreyCommandHelper.SendCommandToDeviceSetThreshold("02312345", ThresholdType.Lower, 1, -50.25, _port));
            Assert.True(OspreyCommandHelper.SendCommandToDeviceSetThreshold("02312345", ThresholdType.Upper, 1, 7500, _port));

            // The bool picks the threshold: false reads Lower, true reads Upper.
            Assert.Equal(-50.25, OspreyCommandHelper.SendCommandToDeviceGetThreshold("02312345", false, _port));
            Assert.Equal(7500, OspreyCommandHelper.SendCommandToDeviceGetThreshold("02312345", true, _port));
        }

        /// <summary>
        /// Address 0 is what the read gives when the connected firmware has no sensor configuration
        /// support.
        /// </summary>
        [Fact]
        public void WithoutTheSensorConfigurationFirmwareTheSensorConfigurationReadsAsAddress0()
        {
            // Read and set on that firmware: FactoryJobTests' sensor configuration job.
            Assert.Equal(0, Osprey.GetSensorCurrentConfiguration(_port).Address);
        }

        [Fact]
        public void TheVersionReplyGivesTheSerialNumberAndAFirmwareTextTheVersionCheckCanRead()
        {
            // Upper-casing and trimming mirror what the caller does with the raw reply before
            // splitting it up.
            string reply = Send(Commands_Osprey.Osprey_Firmware_Version).ToUpper().Trim();

            Assert.Equal("02312345", Osprey.GetSerialNumberFromResponse(reply));

            // MainForm.CheckFirmwareVersion takes 4 characters 2 after the word "firmware".
            string firmware = Osprey.GetFirmwareVersionFromResponse(reply);
            // The "firmware" search is done on a lower-cased copy, so it finds the word in the
            // upper-cased text; +8 skips the word, the first Substring skips two characters, and
            // the next four are expected to be "1.23".
            Assert.Equal("1.23", firmware.Substring(firmware.ToLower().IndexOf("firmware") + 8).Substring(2, 4));
        }
    }
}
