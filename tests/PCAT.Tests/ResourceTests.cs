/*
 * Checks the resources against how the code uses them. Every format string must hold exactly the
 * placeholders its callers fill. Values the code parses must have the expected shape. The status
 * images and form icons must load. FORMAT_ARGUMENTS gives sample arguments for each string that
 * takes any, and every other string must contain no braces at all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using Xunit;

namespace PCAT.Tests
{
    public class ResourceTests
    {
        /// <summary>
        /// The arguments the callers pass to each Strings format key.
        /// </summary>
        private static readonly Dictionary<string, object[]> FORMAT_ARGUMENTS = new Dictionary<string, object[]>
        {
            { "CalibrationTestValueOutOfRangeFormat", new object[] { 3400.0, "mbar", 3600.0, "mbar" } },
            { "DeviceSensorNotCalibratedFormat", new object[] { 2 } },
            { "DirectoryDeviceInformationLookupFailedFormat", new object[] { "timeout" } },
            { "DirectoryLookupFailedFormat", new object[] { "timeout" } },
            { "DirectoryRouteCodeCallFailedFormat", new object[] { "timeout" } },
            { "DirectoryServerLookupFailedFormat", new object[] { "timeout" } },
            { "FinalInvalidLocalFormat", new object[] { "XX" } },
            { "GaugeErrorReadingFormat", new object[] { "timeout" } },
            { "GeneralCouldNotFindDeviceSensorFormat", new object[] { 2 } },
            { "GeneralIncomingMessageFormat", new object[] { "CSS,FE0" } },
            { "GeneralOrientationCalFailedFormat", new object[] { "timeout" } },
            { "GeneralOutgoingMessageFormat", new object[] { "VERSION" } },
            { "HighCalSetTimeFormat", new object[] { "2024-01-31T14:05:09.0000000Z" } },
            { "OperationFailedFormat", new object[] { "timeout" } },
            { "OspreyDownloadedFilenameFormat", new object[] { "02312345", "20240131" } },
            { "PerformingSelfTestFormat", new object[] { Core.TestType.Panel } },
            { "SensorResponseParameterErrorFormat", new object[] { "CAL_STATUS" } },
            { "UnitConfiguringServerFormat", new object[] { 1 } },
            { "UnitOrientationTestFailedFormat", new object[] { "timeout" } },
            { "UnitSendingAPNFormat", new object[] { 1 } },
            { "UploadUrlFormat", new object[] { "http://127.0.0.1:8080/upload", 2312345u } },
        };

        [Fact]
        public void EachStringHoldsExactlyThePlaceholdersItsCallersPass()
        {
            var strings = Strings.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true)
                .Cast<DictionaryEntry>().ToDictionary(x => (string)x.Key, x => (string)x.Value);
            // The count is fixed, so adding or removing a string fails here until this number is
            // updated.
            Assert.Equal(111, strings.Count);

            foreach (var entry in strings)
            {
                // Only the digits right after each opening brace are captured, so a placeholder
                // with a format part, such as {0:F3}, still counts as index 0.
                var indexes = Regex.Matches(entry.Value, @"\{(\d+)").Cast<Match>().Select(x => int.Parse(x.Groups[1].Value)).ToList();
                object[] args;
                if (!FORMAT_ARGUMENTS.TryGetValue(entry.Key, out args))
                {
                    // Passed to format calls without arguments, so a brace would throw.
                    Assert.False(entry.Value.Contains("{") || entry.Value.Contains("}"), entry.Key);
                    continue;
                }

                // The highest index must be the last argument, so none goes unused at the top.
                // Formatting with the samples must then succeed and leave no brace behind.
                Assert.Equal(args.Length - 1, indexes.Max());
                Assert.DoesNotContain("{", string.Format(entry.Value, args));
            }
        }

        [Fact]
        public void TheValuesTheCodeParsesHaveTheirFormat()
        {
            // Both latest firmware versions must be as long as the length stored in
            // FirmwareVersionLength, which has to parse as an integer.
            Assert.Equal(Strings.Titania1LatestFirmwareVersion.Length, int.Parse(Strings.FirmwareVersionLength));
            Assert.Equal(Strings.Titania2LatestFirmwareVersion.Length, int.Parse(Strings.FirmwareVersionLength));
            // The connect probe upper-cases the reply before it looks for Titania1.
            Assert.Equal(Strings.Titania1.ToUpper(), Strings.Titania1);
            // The two names have to differ so the code can tell them apart.
            Assert.NotEqual(Strings.OspreyPL4, Strings.OspreyPL5);
            Assert.True(Uri.IsWellFormedUriString(Strings.Titania1FirmwareUpdateUrl, UriKind.Absolute));
            Assert.True(Uri.IsWellFormedUriString(Strings.Titania2FirmwareUpdateUrl, UriKind.Absolute));
            Assert.False(string.IsNullOrEmpty(ToolTips.OspreyCalHighButton));
        }

        [Fact]
        public void TheImagesAndWindowIconsLoad()
        {
            var images = new[] { Images.Connected, Images.NotConnected, Images.TestPassed, Images.TestFailed };

            // Each status image must be 16 by 16 pixels, and no two may share the colour of their
            // centre pixel at (8, 8).
            Assert.All(images, x => Assert.Equal(new Size(16, 16), x.Size));
            // Each state has its own colour.
            Assert.Equal(4, images.Select(x => x.GetPixel(8, 8).ToArgb()).Distinct().Count());

            foreach (var form in new[] { "PCAT.MainForm", "PCAT.Settings.SettingsDialog" })
            {
                // Each form's icon is read from the resource set named after the form's full type
                // name, in the assembly that holds Images.
                var icon = new ResourceManager(form, typeof(Images).Assembly).GetObject("$this.Icon");
                Assert.IsType<Icon>(icon);
            }
        }
    }
}
