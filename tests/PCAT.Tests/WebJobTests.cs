using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PCAT.Settings;
using Valvitix.Common;
using Xunit;

namespace PCAT.Tests
{
    /// <summary>
    /// The jobs that reach web servers (start-up firmware check, upload, the directory lookup of
    /// Configure Settings) and the serial download whose files the upload sends, on the bench with
    /// the web stand-in.
    /// </summary>
    [Collection("settings file")]
    public class WebJobTests : IClassFixture<PcatBench>, IDisposable
    {
        private readonly PcatBench _bench;
        private readonly string _run;

        public WebJobTests(PcatBench bench)
        {
            _bench = bench;
            _run = Path.GetDirectoryName(bench.Device.StateFile);
            File.Delete(Path.Combine(_run, "upload.refuse"));
        }

        public void Dispose()
        {
            _bench.Stop();
            File.WriteAllText(Path.Combine(_run, "titania1.version"), "1.20");
            File.WriteAllText(Path.Combine(_run, "titania2.version"), "1.23");
            File.Delete(Path.Combine(_run, "upload.refuse"));
        }

        [Fact]
        public void StartUpStoresTheServersFirmwareVersionsAndRefusesOneOfTheWrongLength()
        {
            File.WriteAllText(Path.Combine(_run, "titania1.version"), "1.21");
            File.WriteAllText(Path.Combine(_run, "titania2.version"), "1.2.4");

            _bench.Start();

            // The version of the right length is saved; the other is not kept (the program holds
            // none, and a fresh load falls back to the built-in one).
            Assert.Equal("1.21", ApplicationSettings.Load().LatestFirmwareVersionTitania1);
            Assert.Equal(string.Empty, ApplicationSettingsManager.Instance.LatestFirmwareVersionTitania2);
        }

        [Fact]
        public void SerialDownloadWritesAReportFileForEachDayBetweenTheDates()
        {
            _bench.Start();
            var folder = ApplicationSettingsManager.Instance.DownloadFilePath;
            Array.ForEach(Directory.GetFiles(folder), File.Delete);
            _bench.Connect();
            var today = DateTime.UtcNow.Date;
            _bench.Get<DateTimePicker>("_ospreyDownloadFrom").Value = today.AddDays(-2);
            _bench.Get<DateTimePicker>("_ospreyDownloadTo").Value = today;

            _bench.Click("_ospreyDownloadDataButton");

            Assert.Contains("3 report file(s) downloaded", _bench.Console);
            var expected = Enumerable.Range(0, 3).Select(x => "02312345_" + today.AddDays(x - 2).ToString("yyyyMMdd") + ".bin");
            Assert.Equal(expected, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(x => x));

            // Each file begins with the header the upload reads back: ident and the device's id.
            var bytes = File.ReadAllBytes(Path.Combine(folder, expected.First()));
            Assert.Equal("CSS+", new string(bytes.Take(4).Select(x => (char)x).ToArray()));
            Assert.Equal(2312345u, BitConverter.ToUInt32(bytes, 6));
            Assert.True(bytes.Length > 14);
        }

        [Fact]
        public void UploadSendsEachFileAndMovesItOnlyWhenTheServerTakesIt()
        {
            _bench.Start();
            var settings = ApplicationSettingsManager.Instance;
            Array.ForEach(Directory.GetFiles(settings.DownloadFilePath), File.Delete);
            var header = new DataMessageHeader { ident = "CSS+".ToCharArray(), commandId = 1024, deviceId = 2312345, deviceKey = 1, routeCode = 17 };
            var report = header.GetBytes().Concat(new byte[] { 1, 2, 3, 4, 5 }).ToArray();
            var file = Path.Combine(settings.DownloadFilePath, "02312345_20240101.bin");
            File.WriteAllBytes(file, report);
            var refuse = Path.Combine(_run, "upload.refuse");

            // The server refuses the URL test: an error box, nothing is sent.
            File.WriteAllText(refuse, "404");
            _bench.Click("_ospreyUploadToServerButton");
            Assert.Contains(_bench.Boxes, x => x.StartsWith("Uploading of files failed. Is the URL for upload correct?"));

            // The server refuses the file: the file stays where it is.
            File.WriteAllText(refuse, "500");
            _bench.Click("_ospreyUploadToServerButton");
            Assert.Contains("Failed to upload file: The remote server returned an error: (500)", _bench.Console);
            Assert.True(File.Exists(file));

            // Accepted: the file moves to the uploaded folder and the server holds the same bytes,
            // sent for the header's device with its key.
            File.Delete(refuse);
            _bench.Click("_ospreyUploadToServerButton");
            Assert.False(File.Exists(file));
            Assert.Equal(report, File.ReadAllBytes(Path.Combine(settings.UploadedFilePath, "02312345_20240101.bin")));
            var received = File.ReadAllLines(Path.Combine(_run, "uploads", "received.log")).Last().Split(' ');
            Assert.Equal(new[] { "/upload/2312345", "DeviceKey=001" }, received.Skip(1).Take(2));
            Assert.Equal(report, File.ReadAllBytes(Path.Combine(_run, "uploads", received[0])));
            Assert.Contains("Upload process completed", _bench.Console);
        }

        [Fact]
        public void ConfigureSettingsStopsAtTheApn2DecryptionForAKnownUnitAndShowsTheDirectorysErrorForAnUnknownOne()
        {
            // A known unit: the reply is read and APN1 decrypted; the APN2 placeholder is not
            // Base-64, so the lookup fails there and only the directory's route code is sent.
            _bench.Start(factory: true);
            _bench.Connect();
            _bench.Click("_finalConfigureSettingsButton");

            Assert.Contains("Directory lookup successful", _bench.Console);
            Assert.Contains(_bench.Boxes, x => x.StartsWith("Failed to get information from Directory lookup service") && x.Contains("Base-64"));
            Assert.Contains(_bench.Boxes, x => x.StartsWith("Failed to get server information for device from the Directory: Directory lookup failed"));
            Assert.Single(_bench.Console.Split('\n'), x => x.Contains("Failed to get server information"));
            Assert.Matches("Sending: ROUTE_CODE=23\\s+.*Received: .*ROUTE_CODE=23", _bench.Console);

            // An unknown unit: the directory's own message, and its empty route code is refused.
            _bench.Start(factory: true);
            _bench.Device.Change(state => state["serial"] = "09999999");
            _bench.Connect();
            _bench.Click("_returnsConfigureSettingsButton");

            Assert.Contains("Failed to get server information for device from the Directory: No customer information found for serial number 09999999", _bench.Boxes);
            Assert.Contains(Strings.DirectoryInvalidRouteCode, _bench.Boxes);
            Assert.DoesNotContain("ROUTE_CODE=", _bench.Console);
        }
    }
}
