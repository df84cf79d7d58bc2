/*
 * Checks the NHibernate mappings against a live database from DatabaseFixture: the exported tables
 * and named foreign keys, the schema validator, the convention for double properties, rollback of
 * a separate unit of work, and a save and reload of each aggregate. The round-trip tests build an
 * object graph with DatabaseTest helpers such as Save, NewDevice and NewDmp, call FlushAndClear,
 * then load by id through a repository and compare field by field. Values are compared as boxed
 * objects in arrays, so each expected number is cast to the exact type of its property, or an int
 * 3 would not equal a short 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Mapping;
using Hyperion.Common.Core;
using Hyperion.Common.Domain;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.IoC.Castle;
using Hyperion.Common.ORM;
using Hyperion.Common.Repository;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using NHibernate.Cfg;
using Xunit;

namespace Hyperion.Common.Tests
{
    /// <summary>
    /// The maps on MariaDB: the exported schema, and a save and load of every mapped entity,
    /// grouped by aggregate.
    /// </summary>
    public class MappingTests : DatabaseTest
    {
        public MappingTests(DatabaseFixture database) : base(database)
        {
        }

        [Fact]
        public void ExportCreatesEveryTableWithTheNamedKeysAndTheValidatorAcceptsIt()
        {
            // SHOW TABLES lists the tables of the connected database; the information_schema query
            // lists every constraint name of that same schema, primary keys included, which is why
            // the keys below are checked only as a subset.
            IList<string> tables = UnitOfWork.Session.CreateSQLQuery("SHOW TABLES").List<string>();
            IList<string> foreignKeys = UnitOfWork.Session.CreateSQLQuery(
                "SELECT CONSTRAINT_NAME FROM information_schema.TABLE_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = DATABASE()").List<string>();

            // 49 class mappings are expected, and the tables must be their table names plus
            // AlertRecipient and DmpGroup, which no class mapping names. The actual names are
            // sorted ignoring case but compared exactly, so a table whose case differs from its
            // mapping fails.
            Assert.Equal(49, Database.Configuration.ClassMappings.Count);
            Assert.Equal(Database.Configuration.ClassMappings.Select(x => x.Table.Name).Concat(new[] { "AlertRecipient", "DmpGroup" }).OrderBy(x => x),
                         tables.OrderBy(x => x, StringComparer.OrdinalIgnoreCase));
            Assert.Subset(new HashSet<string>(foreignKeys), new HashSet<string> { "FK_CommandParameters_CommandId", "FK_CommandParameters_ParameterId",
                                                                                  "FK_DataTypeFormats_SchemaId", "FK_DataTypeFormat_DataTypeId" });
            // Passes when ValidateSchema returns; xUnit fails the test if it throws.
            new NHibernateHelper(DatabaseFixture.CONNECTION_STRING).ValidateSchema(Database.Configuration);
        }

        /// <summary>No entity of the library holds a double, so the convention is tried on this one.</summary>
        public class Gauge
        {
            /// <summary>
            /// Members are virtual because NHibernate proxies entities by overriding them.
            /// </summary>
            public virtual int Id { get; set; }

            public virtual double Pressure { get; set; }
        }

        public class GaugeMap : ClassMap<Gauge>
        {
            public GaugeMap()
            {
                // No type is given to Map, so the column type is left to the conventions under
                // test.
                Id(x => x.Id);
                Map(x => x.Pressure);
            }
        }

        [Fact]
        public void DoublePropertyMapsAsADouble()
        {
            // Only the configuration is built, with the MySQL dialect and the MySql conventions;
            // no session factory or connection is needed to read the mapped type.
            Configuration configuration = Fluently.Configure().Database(MySQLConfiguration.Standard)
                .Mappings(m => m.FluentMappings.Add<GaugeMap>().Conventions.Add(NHibernateHelper.GetHyperionConventions(DatabaseType.MySql).ToArray()))
                .BuildConfiguration();

            // Fails if any convention maps a double to another NHibernate type.
            Assert.Equal(NHibernateUtil.Double, configuration.GetClassMapping(typeof(Gauge)).GetProperty("Pressure").Type);
        }

        [Fact]
        public void RollbackLeavesNothingBehind()
        {
            // A unit of work of its own from the container, apart from the test's UnitOfWork, so
            // its rollback is checked from outside.
            using (IUnitOfWork unitOfWork = CastleContainer.Instance.Resolve<IUnitOfWork>())
            {
                unitOfWork.Create(new Device { Id = 77, Notes = { new DeviceNote { Content = "gone" } } });
                // Flush sends the inserts for the device and its note inside the transaction;
                // without it nothing would reach the database and the rollback check would pass
                // trivially.
                unitOfWork.Session.Flush();
                unitOfWork.Rollback();
            }

            // Read through the test's own session after disposal: neither the device nor the note
            // may remain.
            Assert.Null(Repository<IDeviceRepository>().Get(77L));
            Assert.Equal(0, UnitOfWork.Session.QueryOver<DeviceNote>().RowCount());
        }

        [Fact]
        public void DeviceSavesAndLoadsWithWhatBelongsToIt()
        {
            // The id is assigned, not generated; Type is read back as a short and
            // AlertThresholdPeriod as an int, which sets the casts in the expected array.
            Device device = Save(new Device { Id = 42, Type = 3, Address = "Pump house", IpAddress = "10.0.0.1", Position = new GpsPosition(51.5f, -0.25f),
                                              UniqueId = 7, Created = Today, LastUpdated = Today.AddHours(1), AlertThresholdPeriod = 2 });
            // Notes, commands, channels and install messages are added after Save and are expected
            // to reach the database through the device's collections when FlushAndClear runs.
            device.Notes.Add(new DeviceNote { Device = device, Content = "note", CreatedBy = "me", Created = Today });
            // DeviceCommand and DeviceIoChannel take the device into a composite id; the load
            // reads 0x400 as Id.CommandId and 5 as Id.ChannelId.
            device.SupportedCommands.Add(new DeviceCommand(device, 0x400));
            device.DeviceChannels.Add(new DeviceIoChannel(device, 1, 5));
            // The install message gets no Device, unlike the note, so the link must come from
            // device.InstallMessages.
            device.InstallMessages.Add(new DeviceInstallMessage { Message = "installed", ReceivedAt = Today });
            FlushAndClear();

            Device loaded = Repository<IDeviceRepository>().Get(42L);
            Assert.Equal(new object[] { (short)3, "Pump house", "10.0.0.1", new GpsPosition(51.5f, -0.25f), 7, Today, Today.AddHours(1), 2 },
                         new object[] { loaded.Type, loaded.Address, loaded.IpAddress, loaded.Position, loaded.UniqueId, loaded.Created, loaded.LastUpdated, loaded.AlertThresholdPeriod });
            Assert.Equal("me", loaded.Notes.Single().CreatedBy);
            Assert.Equal(0x400, loaded.SupportedCommands.Single().Id.CommandId);
            Assert.Equal(5, loaded.DeviceChannels.Single().Id.ChannelId);
            Assert.Equal("installed", loaded.InstallMessages.Single().Message);
        }

        [Fact]
        public void DmpSavesAndLoadsWithChannelsCommandsStatusValuesAndRequests()
        {
            // The records the DMP, its channel and its export field point to are created first,
            // with assigned ids.
            Device device = NewDevice(1);
            Command command = NewCommand(0x400);
            Parameter parameter = NewParameter(10);
            var unit = Save(new UnitOfMeasurement { Id = 1, Name = "bar", Abbreviation = "b" });
            var ioChannel = Save(new IoChannel { Id = 3, Direction = "IN", UnitOfMeasurement = unit, ScaleFactor = 0.5f });
            var displaySetting = Save(new DisplaySetting { DecimalPlaces = 2, UnitOfMeasurement = unit });
            var exportField = Save(new ExportField { Id = 4, Name = "Flow" });
            var group = Save(new Group { Id = 5, Name = "North" });
            var recipient = Save(new MessageRecipient(CommsType.Email, "Ops", "ops@example.com", true));

            // The DMP's id is not set here, yet later steps read dmp.Id, so Save must give it one.
            Dmp dmp = Save(new Dmp { Device = device, Name = "Main", Position = new GpsPosition(1f, 2f), Active = true, NewestReport = Today });
            dmp.Groups.Add(group);
            // The link is added on the recipient side but read from loaded.NotificationRecipients,
            // so both collections must map the same association.
            recipient.Dmps.Add(dmp);
            var channel = new DmpChannel(dmp, 2) { IoChannel = ioChannel, DisplaySetting = displaySetting, Request = true };
            // The channel is saved before the alert is created because the alert's id includes the
            // channel.
            dmp.Channels.Add(Save(channel));
            var alert = Save(new DmpChannelAlert(channel, 1, AlertThresholdType.Upper) { Status = ExchangeStatusId.ChangePending, Value = 9.5f });
            alert.Changes.Add(new DmpChannelAlertChange { DmpChannelAlert = alert, OldValue = 1f, NewValue = 9.5f, Username = "me" });
            // The assertion below expects this status value to load as v0 with status
            // ChangePending, and its change's new value as 2.
            NewValue(NewDmpCommand(dmp, command), parameter, 0, ExchangeStatusId.ChangePending, Today).AddChange("me", "127.0.0.1", "1", "2");
            var request = new DmpRequest(dmp, command);
            var requestParameter = new DmpRequestParameter { Id = new DmpRequestParameterId(request, parameter) };
            requestParameter.Values.Add(new DmpRequestValue { Id = new DmpRequestValueId(requestParameter, 3), Value = "x" });
            request.Parameters.Add(requestParameter);
            dmp.Requests.Add(request);
            var error = new DmpError { Dmp = dmp, ErrorCode = "E1" };
            error.AddModemError("CME", "10");
            dmp.DmpErrors.Add(error);
            dmp.Notes.Add(new DmpNote { Dmp = dmp, Content = "dmp note" });
            // The key is set by its parts: dmp.Id and 4, the id of the export field saved above,
            // whose name Flow is checked on load.
            dmp.ExportFields.Add(new DmpExportField { Id = { DeviceMeasurementPointId = dmp.Id, ExportFieldId = 4 }, Value = "F" });
            FlushAndClear();

            Dmp loaded = Repository<IDmpRepository>().Get(dmp.Id);
            Assert.Equal(new object[] { 1L, "Main", new GpsPosition(1f, 2f), true, Today }, new object[] { loaded.Device.Id, loaded.Name, loaded.Position, loaded.Active, loaded.NewestReport });
            Assert.Equal("North", loaded.Groups.Single().Name);
            Assert.Equal("ops@example.com", loaded.NotificationRecipients.Single().Address);
            DmpChannel loadedChannel = loaded.Channels.Single();
            Assert.Equal(new object[] { 2, 0.5f, "bar", 2, true }, new object[] { loadedChannel.Id.ChannelNumber, loadedChannel.IoChannel.ScaleFactor,
                                                                                   loadedChannel.IoChannel.UnitOfMeasurement.Name, loadedChannel.DisplaySetting.DecimalPlaces, loadedChannel.Request });
            // DmpChannelAlertId takes the threshold type before the number, the reverse of the
            // DmpChannelAlert constructor used when saving.
            DmpChannelAlert loadedAlert = Repository<IDmpChannelAlertRepository>().Get(new DmpChannelAlertId(loadedChannel, AlertThresholdType.Upper, 1));
            Assert.Equal(new object[] { ExchangeStatusId.ChangePending, 9.5f, 1f }, new object[] { loadedAlert.Status, loadedAlert.Value, loadedAlert.Changes.Single().OldValue });
            DmpStatusValue value = loaded.Commands.Single().DmpStatus.Single().Values.Single();
            // The value's id runs through status, DMP command and command, so 0x400 is reached
            // through four ids.
            Assert.Equal(new object[] { 0x400, 10, "v0", ExchangeStatusId.ChangePending, "2" }, new object[] { value.Id.DmpStatus.Id.DmpCommand.Id.Command.Id,
                                                                                                          value.Id.DmpStatus.Id.Parameter.Id, value.Value, value.Status, value.Changes.Single().NewValue });
            DmpRequestValue requestValue = loaded.Requests.Single().Parameters.Single().Values.Single();
            Assert.Equal(new object[] { 3, "x" }, new object[] { requestValue.Id.Index, requestValue.Value });
            Assert.Equal("10", loaded.DmpErrors.Single().ModemErrors.Single().Value);
            Assert.Equal("dmp note", loaded.Notes.Single().Content);
            Assert.Equal("Flow", loaded.ExportFields.Single().ExportField.Name);
        }

        [Fact]
        public void ReportSavesAndLoadsWithItsReadingsAndNotes()
        {
            Dmp dmp = NewDmp(NewDevice(1), true);
            // Values sit at type edges: 200 fits a byte, -5 needs a signed column, and 1L << 40 is
            // 1,099,511,627,776, beyond 32 bits, so a narrower column would fail the check.
            var report = new Report { Type = ReportTypeId.Alert, Dmp = dmp, Device = dmp.Device, Schema = 2, StartTimestamp = Today, LogRate = 900,
                                      AvgSignalStrength = 200, AvgBatteryTemperature = -5, GprsBytesSent = 1L << 40, BatteryInstallationTimestamp = Today };
            var reading = new Reading { Report = report, ChannelNumber = 1, Timestamp = Today, Min = 1f, Max = 3f, Avg = 2f, ReadingStatus = ReadingStatusCode.ValidAlarmHigh };
            reading.Notes.Add(new ReadingNote { Reading = reading, Content = "high" });
            report.Readings.Add(reading);
            report.Notes.Add(new ReportNote { Report = report, Content = "checked" });
            // Create returns the generated id as an object, cast here to long.
            long id = (long)Repository<IReportRepository>().Create(report);
            FlushAndClear();

            Report loaded = Repository<IReportRepository>().Get(id);
            Assert.Equal(new object[] { ReportTypeId.Alert, dmp.Id, 1L, 2, Today, 900, (byte)200, (short)-5, 1L << 40 },
                         new object[] { loaded.Type, loaded.Dmp.Id, loaded.Device.Id, loaded.Schema, loaded.StartTimestamp, loaded.LogRate, loaded.AvgSignalStrength,
                                        loaded.AvgBatteryTemperature, loaded.GprsBytesSent });
            Reading loadedReading = loaded.Readings.Single();
            Assert.Equal(new object[] { (short)1, 1f, 3f, 2f, ReadingStatusCode.ValidAlarmHigh, "high" },
                         new object[] { loadedReading.ChannelNumber, loadedReading.Min, loadedReading.Max, loadedReading.Avg, loadedReading.ReadingStatus, loadedReading.Notes.Single().Content });
            Assert.Equal("checked", loaded.Notes.Single().Content);
        }

        [Fact]
        public void MessagesAndLogsSaveAndLoad()
        {
            // 5000 characters, so any content or information column shorter than that would cut or
            // reject the text, and the equality check would fail.
            var content = new string('c', 5000);
            var entities = new List<EntityBase<Guid>>
            {
                new PendingMessage { To = "+44", Content = content, CommsType = CommsType.Sms, ResendAt = Today, IsStatusCommand = true },
                new SentMessage { To = "a@b", Content = content, MessageType = MessageType.Text },
                new FailedMessage { Reason = "timeout", Content = content },
                new ReceivedMessage { Device = NewDevice(1), Content = content, Processed = true },
                new ReceivedMessageArchive { Content = content, ReceivedFrom = "+44" },
                new InactiveMessage { Content = content, DeviceId = 9 },
                new InvalidMessage { Content = content, Information = "bad crc", CommsType = CommsType.Http },
                new ReceivedCoreCommand { Content = "CSS", Information = "core" },
            };
            // Ids are not kept from Create; the loop below uses entity.Id, so Create must set it
            // on each entity.
            entities.ForEach(x => UnitOfWork.Create(x));
            int eventId = (int)UnitOfWork.Create(new SystemEventLog { Timestamp = Today, SystemEventId = 3, Information = content });
            int actionId = (int)UnitOfWork.Create(new UserActionLog { Timestamp = Today, Action = UserActionId.Logout, Username = "me", IpAddress = "::1" });
            FlushAndClear();

            foreach (EntityBase<Guid> entity in entities)
            {
                // Loaded by runtime type so each subclass's own mapping is used; dynamic reads
                // Content from the concrete types.
                var loaded = (EntityBase<Guid>)UnitOfWork.Session.Get(entity.GetType(), entity.Id);
                Assert.Equal(((dynamic)entity).Content, ((dynamic)loaded).Content);
            }
            Assert.Equal(new object[] { "+44", CommsType.Sms, Today, true }, Repository<IPendingMessageRepository>().All().Select(x => new object[] { x.To, x.CommsType, x.ResendAt, x.IsStatusCommand }).Single());
            Assert.Equal("bad crc", Repository<IInvalidMessageRepository>().All().Single().Information);
            // To is quoted because TO is a reserved word in MySQL. The FailedMessage was saved
            // without To: the column must hold NULL, while the loaded entity shows an empty
            // string.
            Assert.Null(UnitOfWork.Session.CreateSQLQuery("SELECT `To` FROM FailedMessage").UniqueResult());
            Assert.Equal("", Repository<IFailedMessageRepository>().All().Single().To);
            Assert.Equal(1L, Repository<IReceivedMessageRepository>().All().Single().Device.Id);
            Assert.Equal(content, Repository<ISystemEventLogRepository>().Get(eventId).Information);
            Assert.Equal(UserActionId.Logout, Repository<IUserActionLogRepository>().Get(actionId).Action);
        }

        [Fact]
        public void SchemaTablesSaveAndLoad()
        {
            // Saved first because the data type, parameter, command and format below refer to it.
            var schema = Save(new SchemaHistory { Version = "1.2", Username = "me", Imported = Today, Extended = true });
            var dataType = Save(new DataType { Id = 1, Name = "Rate", BaseType = "INTEGER", Rules = new string('r', 3000), Schema = schema });
            dataType.AddFormat("en", "0.00");
            // AddFormat creates the format; its schema is then set on that single format and read
            // back as version 1.2.
            dataType.Formats.Single().Schema = schema;
            Parameter parameter = Save(new Parameter { Id = 2, Token = "SR", DataType = dataType, Array = true, ArrayLength = 4, Schema = schema });
            Command command = Save(new Command { Id = 0x400, Name = "Report", IsRequest = true, Schema = schema });
            // SMS_MESSAGE is expected to load as the method SMS.
            command.AccessMethods.Add(new CommandAccessMethod(command, CommandAccessMethod.SMS_MESSAGE));
            command.Parameters.Add(new CommandParameter(command, parameter) { Required = true, Offset = true, OffsetParameterId = 2 });
            Save(new Role { Id = 3, Name = "Admin" });
            // ApplicationData is keyed by DEFAULT_KEY_VALUE; a negative timezone offset checks
            // that the sign survives the round trip.
            Save(new ApplicationData { Id = ApplicationData.DEFAULT_KEY_VALUE, Timezone = TimeSpan.FromHours(-5), ServiceWatchdog = Today });
            FlushAndClear();

            Assert.Equal(new object[] { "1.2", "me", Today, true }, Repository<ISchemaHistoryRepository>().All().Select(x => new object[] { x.Version, x.Username, x.Imported, x.Extended }).Single());
            DataType loadedType = UnitOfWork.Session.Get<DataType>(1);
            Assert.Equal(new object[] { 3000, "en", "0.00", "1.2", "SR" }, new object[] { loadedType.Rules.Length, loadedType.Formats.Single().Id.Language,
                                                                                       loadedType.Formats.Single().Specification, loadedType.Formats.Single().Schema.Version, loadedType.Parameters.Single().Token });
            Command loadedCommand = Repository<ICommandRepository>().Get(0x400);
            Assert.Equal("SMS", loadedCommand.AccessMethods.Single().Id.Method);
            CommandParameter commandParameter = loadedCommand.Parameters.Single();
            Assert.Equal(new object[] { true, true, 2, true, 4 }, new object[] { commandParameter.Required, commandParameter.Offset, commandParameter.OffsetParameterId,
                                                                                 commandParameter.Id.Parameter.Array, commandParameter.Id.Parameter.ArrayLength });
            Assert.Equal("Admin", Repository<IRoleRepository>().Get(3).Name);
            Assert.Equal(TimeSpan.FromHours(-5), Repository<IApplicationDataRepository>().Get(ApplicationData.DEFAULT_KEY_VALUE).Timezone);
        }
    }
}
