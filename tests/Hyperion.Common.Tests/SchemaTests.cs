/*
 * Loads one schema document that fills every section once and checks each section's values. It
 * then saves the schema, loads the saved file and saves it again to show the text is stable. The
 * same document's types feed ValidatorCollection, so each base type's rules are tried on a value
 * that passes and one that fails. A last test shows how loading treats values of the wrong kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Schema;
using Hyperion.Common.Validator;
using Xunit;

namespace Hyperion.Common.Tests
{
    public class SchemaTests
    {
        /// <summary>
        /// One type per base type, each with rules the validator test can break: a length limit and
        /// an upper-case pattern, inclusive integer bounds, a decimal with no rules, a two-value
        /// enum and a minimum date. The command Id is written in hex with a leading zero.
        /// </summary>
        private const string SchemaXml =
            "<SystemSchema version=\"3\" type=\"extended\"><Types>" +
            "<Type><Id>1</Id><Name>Name</Name><BaseType>STRING</BaseType><Default /><Rules><Rule name=\"MAX_LENGTH\" value=\"8\" /><Rule name=\"PATTERN\" value=\"^[A-Z]+$\" /></Rules>" +
            "<Formats><Format><Language>en</Language><Specification>{0}</Specification></Format></Formats></Type>" +
            "<Type><Id>2</Id><Name>Percent</Name><BaseType>INTEGER</BaseType><Default>0</Default><Rules><Rule name=\"MIN_INCLUSIVE\" value=\"0\" /><Rule name=\"MAX_INCLUSIVE\" value=\"100\" /></Rules><Formats /></Type>" +
            "<Type><Id>3</Id><Name>Level</Name><BaseType>DECIMAL</BaseType><Rules /><Formats /></Type>" +
            "<Type><Id>4</Id><Name>State</Name><BaseType>ENUM</BaseType><Rules><Rule name=\"ENUM\" value=\"\"><Values><Value value=\"ON\" /><Value value=\"OFF\" /></Values></Rule></Rules><Formats /></Type>" +
            "<Type><Id>5</Id><Name>Since</Name><BaseType>DATE</BaseType><Rules><Rule name=\"MIN_INCLUSIVE\" value=\"2000-01-01\" /></Rules><Formats /></Type></Types>" +
            "<Parameters><Parameter><Id>10</Id><Name>Status</Name><Token>STA</Token><Description>Status</Description><DataTypeId>4</DataTypeId><Enclose>false</Enclose>" +
            "<Array>true</Array><ArrayLength>4</ArrayLength><ArrayIncrement>1</ArrayIncrement></Parameter></Parameters>" +
            "<Commands><Command><Id>0x01A</Id><AccessLevel>2</AccessLevel><Name>Set status</Name><Text>STATUS</Text><Description>Sets it</Description>" +
            "<Parameters><Parameter><Id>10</Id><Required>true</Required><ReadOnly>false</ReadOnly><Offset>false</Offset><OffsetParameterId>0</OffsetParameterId></Parameter></Parameters>" +
            "<AccessMethods><AccessMethod>SMS</AccessMethod></AccessMethods><IsRequest>false</IsRequest><IncomingOnly>false</IncomingOnly><Custom>true</Custom></Command></Commands>" +
            "<UnitsOfMeasurement><UnitOfMeasurement><Id>1</Id><Name>Bar</Name><Abbreviation>bar</Abbreviation></UnitOfMeasurement></UnitsOfMeasurement>" +
            "<Sensors><Sensor><Id>1</Id><Direction>IN</Direction><Description>Pressure</Description><RangeLow>0</RangeLow><RangeHigh>20</RangeHigh>" +
            "<DecimalPlaces>2</DecimalPlaces><UnitOfMeasurementId>1</UnitOfMeasurementId><DataTypeId>3</DataTypeId></Sensor></Sensors>" +
            "<UserActions><UserAction><Id>1</Id><Description>Import schema</Description></UserAction></UserActions>" +
            "<ReadingStatusCodes><ReadingStatusCode><Id>6</Id><Description>Invalid CRC</Description></ReadingStatusCode></ReadingStatusCodes>" +
            "<SystemEvents><SystemEvent><Id>1</Id><Description>Started</Description><SystemEventStatusId>2</SystemEventStatusId></SystemEvent></SystemEvents>" +
            "<SystemEventStatuses><SystemEventStatus><Id>2</Id><Description>Information</Description></SystemEventStatus></SystemEventStatuses>" +
            "<Roles><Role><Id>1</Id><Name>Administrator</Name></Role></Roles></SystemSchema>";

        private static SystemSchema Load(string xml)
        {
            // The text is read as UTF-8 from a memory stream, so only the save round trip needs
            // files.
            return SystemSchema.Load(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        [Fact]
        public void SchemaLoadsEverySectionAndSavesWhatItLoaded()
        {
            SystemSchema schema = Load(SchemaXml);

            // IsExtended reflects the root's type attribute, "extended" here.
            Assert.True(schema.IsExtended);
            Assert.Equal(new[] { "STRING", "INTEGER", "DECIMAL", "ENUM", "DATE" }, schema.Types.Select(t => t.BaseType));
            Assert.Equal("{0}", schema.Types[0].Formats[0].Specification);
            Assert.Equal(new[] { "ON", "OFF" }, schema.Types[3].Rules[0].Values.Select(v => v.Value));
            Assert.Equal(4, schema.Parameters[0].ArrayLength);
            SchemaCommand command = schema.Commands[0];
            // The hex Id "0x01A" is parsed to 0x1A.
            Assert.Equal(0x1A, command.Id);
            Assert.True(command.Parameters.Single().Required);
            Assert.Equal(new[] { "SMS" }, command.AccessMethods);
            // The sensor has no ScaleFactor element, so 1 is the value loading leaves.
            Assert.Equal(1f, schema.Sensors[0].ScaleFactor);
            Assert.Equal("bar", schema.UnitsOfMeasurement[0].Abbreviation);
            Assert.Equal("Import schema", schema.UserActions.Single().Description);
            Assert.Equal("Invalid CRC", schema.ReadingStatusCodes[0].Description);
            Assert.Equal(2, schema.SystemEvents[0].SystemEventStatusId);
            Assert.Equal("Information", schema.SystemEventStatuses[0].Description);
            Assert.Equal("Administrator", schema.Roles[0].Name);

            // The temporary files are deleted in finally, so a failed assert leaves none behind.
            string first = Path.GetTempFileName(), second = Path.GetTempFileName();
            try
            {
                schema.Save(first);
                // Saving a reloaded schema must give the same text as the first save, so one load
                // and save cycle neither loses nor changes anything.
                SystemSchema.Load(first).Save(second);
                Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
                // The saved Id keeps its three-digit hex form instead of the decimal 26.
                Assert.Contains("<Id>0x01A</Id>", File.ReadAllText(first));
            }
            finally
            {
                File.Delete(first);
                File.Delete(second);
            }
        }

        [Fact]
        public void SchemaTypeRulesBuildAValidatorForEachBaseType()
        {
            SystemSchema schema = Load(SchemaXml);
            var validators = new ValidatorCollection(null);
            // Each schema type becomes a DataType whose Rules hold that type's rules as an XML
            // string, the form ValidatorCollection reads.
            validators.Initialise(schema.Types.Select(t => new DataType { Id = t.Id, BaseType = t.BaseType, Rules = t.GetTypeRulesAsXmlString() }));

            // One validator per type, since every base type in this schema has one.
            Assert.Equal(5, validators.GetCount());
            var valid = new Dictionary<int, string> { { 1, "ABC" }, { 2, "100" }, { 3, "2.5" }, { 4, "OFF" }, { 5, "2001-02-03" } };
            // Each invalid value breaks exactly one rule of its type: lower case fails the
            // pattern, 101 is above 100, "high" is not a number, DIM is not an enum value and the
            // date falls before the minimum.
            var invalid = new Dictionary<int, string> { { 1, "abc" }, { 2, "101" }, { 3, "high" }, { 4, "DIM" }, { 5, "1999-12-31" } };
            foreach (int id in valid.Keys)
            {
                var errors = new List<string>();
                Assert.True(validators.GetValidator(id).Validate(valid[id], errors), string.Join(";", errors));
                // A fresh list is passed to the failing call so its errors are not mixed with
                // those of the passing one.
                Assert.False(validators.GetValidator(id).Validate(invalid[id], errors = new List<string>()), invalid[id]);
            }
            var tooLong = new List<string>();
            Assert.False(validators.GetValidator(1).Validate("ABCDEFGHI", tooLong));
            // Nine capitals match the pattern, so only the length rule fails, and its single error
            // names both the limit and the length.
            Assert.Equal(new[] { "Text is too long (max=8, length=9)" }, tooLong);
        }

        [Fact]
        public void SchemaWithAValueOfTheWrongTypeIsRefused()
        {
            // A non-numeric type Id makes loading throw InvalidOperationException rather than skip
            // the type.
            Assert.Throws<InvalidOperationException>(() => Load(SchemaXml.Replace("<Id>2</Id>", "<Id>two</Id>")));
            // A bad hex command Id does not throw; the command loads with Id 0.
            Assert.Equal(0, Load(SchemaXml.Replace("0x01A", "0xZZ")).Commands[0].Id);
        }
    }
}
