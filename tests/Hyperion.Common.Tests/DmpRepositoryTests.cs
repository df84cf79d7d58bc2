/*
 * Runs each repository query against the test database and checks that it returns only the rows of
 * the given device, dmp, command or parameter, in the order and up to the count asked for. Every
 * test builds its rows with the DatabaseTest helpers, then calls FlushAndClear so the query reads
 * what was written rather than objects still held by the session. Most tests add a second dmp or
 * device whose rows must stay out of the result. Small ids such as 1, 2 and 3 are reused by every
 * test.
 */
using System;
using System.Linq;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Messaging;
using Hyperion.Common.Repository;
using NHibernate;
using Xunit;

namespace Hyperion.Common.Tests
{
    /// <summary>
    /// The queries of the device, dmp, command and status repositories on MariaDB, each on rows that
    /// match and rows that do not.
    /// </summary>
    public class DmpRepositoryTests : DatabaseTest
    {
        /// <summary>
        /// Read once for the whole class; the overdue tests stamp rows five hours before it and ask
        /// for rows older than two hours, which leaves room for however long a test runs.
        /// </summary>
        private static readonly DateTime Now = DateTime.UtcNow;

        public DmpRepositoryTests(DatabaseFixture database) : base(database)
        {
        }

        #region Command, CommandParameter, DeviceCommand and Parameter

        [Fact]
        public void CommandParametersAreTheCommandsOwnAndPointAtTheirOffsetParameter()
        {
            Command first = NewCommand(1), second = NewCommand(2);
            Parameter p1 = NewParameter(1), p2 = NewParameter(2), p3 = NewParameter(3);
            // Only p1 names an offset parameter, parameter 2; p1 and p3 are required, each on its
            // own command, so the lookups below can tell a missing link from a false flag.
            first.Parameters.Add(new CommandParameter(first, p1) { OffsetParameterId = 2, Required = true });
            first.Parameters.Add(new CommandParameter(first, p2));
            second.Parameters.Add(new CommandParameter(second, p3) { Required = true });
            FlushAndClear();

            var commandParameters = Repository<ICommandParameterRepository>();
            Assert.Equal(new[] { 1, 2 }, commandParameters.GetSupportedParameters(1).Select(x => x.Id.Parameter.Id).OrderBy(x => x));
            Assert.Equal(2, commandParameters.GetOffsetParameter(1, p1).Id);
            Assert.Null(commandParameters.GetOffsetParameter(1, p2));
            Assert.Null(commandParameters.GetOffsetParameter(2, p1));
            var parameters = Repository<IParameterRepository>();
            // The parameter id comes first and the command id second: parameter 3 is required, but
            // only on command 2, so it reads false for command 1.
            Assert.Equal(new[] { true, false, false }, new[] { parameters.IsRequired(1, 1), parameters.IsRequired(2, 1), parameters.IsRequired(3, 1) });
            // All three parameters are listed, whatever command they belong to.
            Assert.Equal(new[] { 1, 2, 3 }, parameters.GetParameterIds().OrderBy(x => x));
        }

        [Fact]
        public void GetCommandWithAccessMethodsLoadsThemWithTheCommand()
        {
            Command command = NewCommand(1);
            command.AccessMethods.Add(new CommandAccessMethod(command, CommandAccessMethod.SMS_MESSAGE));
            command.AccessMethods.Add(new CommandAccessMethod(command, CommandAccessMethod.SOFTWARE_SYSTEM));
            NewCommand(2);
            FlushAndClear();

            Command loaded = Repository<ICommandRepository>().GetCommandWithAccessMethods(1);
            // Clearing detaches the loaded command, so its access methods can no longer be loaded
            // lazily; IsInitialized being true shows the query fetched them together with the
            // command.
            UnitOfWork.Session.Clear();

            Assert.True(NHibernateUtil.IsInitialized(loaded.AccessMethods));
            Assert.Equal(new[] { "GPRS", "SMS" }, loaded.AccessMethods.Select(x => x.Id.Method).OrderBy(x => x));
            // A command without access methods comes back with an empty collection, while an id
            // with no command gives null.
            Assert.Empty(Repository<ICommandRepository>().GetCommandWithAccessMethods(2).AccessMethods);
            Assert.Null(Repository<ICommandRepository>().GetCommandWithAccessMethods(3));
        }

        [Fact]
        public void CommandIdsRequestOnlyCommandsAndRolesAreLookedUpById()
        {
            Save(new Command { Id = 1, IsRequest = true });
            NewCommand(2);
            foreach (int id in new[] { 1, 2, 3 })
            {
                Save(new Role { Id = id, Name = "R" + id });
            }
            FlushAndClear();

            var commands = Repository<ICommandRepository>();
            Assert.Equal(new[] { 1, 2 }, commands.GetCommandIds().OrderBy(x => x));
            Assert.Equal(new[] { true, false, false }, new[] { commands.IsRequestOnlyCommand(1), commands.IsRequestOnlyCommand(2), commands.IsRequestOnlyCommand(3) });
            var roles = Repository<IRoleRepository>();
            Assert.Equal(new[] { "R1", "R3" }, roles.GetCurrentRoles(new[] { 1, 3, 4 }).Select(x => x.Name).OrderBy(x => x));
            // "2" finds role 2 even though its name is R2, and "admin" finds nothing; an empty
            // list gives an empty result rather than failing.
            Assert.Equal(new[] { "R2" }, roles.GetRoleInformation(new[] { "2", "admin" }).Select(x => x.Name));
            Assert.Empty(roles.GetRoleInformation(new string[0]));
        }

        [Fact]
        public void CommandsUsedInDmpStatusAreTheDmpsEachOnce()
        {
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            Parameter p1 = NewParameter(1), p2 = NewParameter(2);
            DmpCommand first = NewDmpCommand(dmp, NewCommand(1));
            NewValue(first, p1, 0, ExchangeStatusId.Current, Now);
            NewValue(first, p2, 0, ExchangeStatusId.Current, Now);
            NewValue(NewDmpCommand(dmp, NewCommand(2)), p1, 0, ExchangeStatusId.Current, Now);
            NewValue(NewDmpCommand(other, NewCommand(3)), p1, 0, ExchangeStatusId.Current, Now);
            FlushAndClear();

            var commands = Repository<ICommandRepository>();
            // Command 1 carries statuses for two parameters yet is listed once; command 3 is left
            // out because its status belongs to the other dmp, and an unknown dmp id gives an
            // empty list.
            Assert.Equal(new[] { 1, 2 }, commands.GetCommandsUsedInDmpStatus(dmp.Id).Select(x => x.Id).OrderBy(x => x));
            Assert.Empty(commands.GetCommandsUsedInDmpStatus(Guid.NewGuid()));
        }

        [Fact]
        public void SupportedCommandsAreTheDevicesOwn()
        {
            Device device = NewDevice(1), other = NewDevice(2);
            NewCommand(1); NewCommand(2); NewCommand(3);
            device.SupportedCommands.Add(new DeviceCommand(device, 1));
            device.SupportedCommands.Add(new DeviceCommand(device, 2));
            other.SupportedCommands.Add(new DeviceCommand(other, 3));
            FlushAndClear();

            var deviceCommands = Repository<IDeviceCommandRepository>();
            // The first call takes the device itself, the second its id; in the last call 3 is a
            // device id with no device, not command 3, so nothing is returned.
            Assert.Equal(new[] { 1, 2 }, deviceCommands.GetSupportedCommandIds(device).OrderBy(x => x));
            Assert.Equal(new[] { 1, 2 }, deviceCommands.GetSupportedCommands(1).Select(x => x.Id).OrderBy(x => x));
            Assert.Empty(deviceCommands.GetSupportedCommands(3));
        }

        #endregion

        #region Device and Dmp

        [Fact]
        public void ActiveDmpsDecideWhetherADeviceIsActive()
        {
            Device device = NewDevice(1), idle = NewDevice(2);
            // Device 1 has an inactive dmp as well as an active one; the inactive dmp must not
            // make the device read as inactive or be returned as its active dmp.
            NewDmp(device, false);
            Dmp active = NewDmp(device, true);
            Dmp inactive = NewDmp(idle, false);
            FlushAndClear();

            var devices = Repository<IDeviceRepository>();
            var dmps = Repository<IDmpRepository>();
            Assert.Equal(new[] { true, false }, new[] { devices.DeviceIsActive(1), devices.DeviceIsActive(2) });
            // Without an active dmp the id lookups return Dmp.INVALID_ID, and the entity lookup
            // below returns null.
            Assert.Equal(new[] { active.Id, Dmp.INVALID_ID }, new[] { devices.GetActiveDmpId(1), devices.GetActiveDmpId(2) });
            Assert.Equal(active.Id, dmps.GetActiveDmpForDevice(1).Id);
            Assert.Null(dmps.GetActiveDmpForDevice(2));
            Assert.Equal(new[] { active.Id, Dmp.INVALID_ID }, new[] { dmps.GetActiveDmpIdForDevice(1), dmps.GetActiveDmpIdForDevice(2) });
            // The dmp-to-device lookup ignores the Active flag, giving device 2 for its inactive
            // dmp, and returns Device.INVALID_ID for an unknown dmp.
            Assert.Equal(new[] { 2L, Device.INVALID_ID }, new[] { dmps.GetDeviceIdForDmp(inactive.Id), dmps.GetDeviceIdForDmp(Guid.NewGuid()) });
        }

        [Fact]
        public void GetPendingCommandCountCountsTheDevicesPendingMessages()
        {
            var pending = Repository<IPendingMessageRepository>();
            // Pending messages go through their own repository's Add instead of the Save helper;
            // two for device 1 make the expected count 2, and the unknown device 3 gives 0.
            pending.Add(new PendingMessage { DeviceId = 1 });
            pending.Add(new PendingMessage { DeviceId = 1 });
            pending.Add(new PendingMessage { DeviceId = 2 });
            FlushAndClear();

            Assert.Equal(2, Repository<IDeviceRepository>().GetPendingCommandCount(1));
            Assert.Equal(0, Repository<IDeviceRepository>().GetPendingCommandCount(3));
        }

        [Fact]
        public void DeletingADmpsChildrenLeavesOtherDmpsAndDeleteAllEmptiesTheTables()
        {
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            Parameter parameter = NewParameter(1);
            Command command = NewCommand(1);
            foreach (Dmp each in new[] { dmp, other })
            {
                DmpChannel channel = Save(new DmpChannel(each, 1));
                each.Channels.Add(channel);
                Save(new DmpChannelAlert(channel, 0, AlertThresholdType.Upper));
                NewValue(NewDmpCommand(each, command), parameter, 0, ExchangeStatusId.Current, Now);
                each.Notes.Add(new DmpNote { Dmp = each });
            }
            FlushAndClear();

            // Alerts are deleted through dmp's channel 1, then dmp's channels and commands; other,
            // built the same way, is passed to none of these calls.
            Repository<IDmpChannelAlertRepository>().DeleteDmpChannelAlerts(Repository<IDmpChannelRepository>().Get(new DmpChannelId(dmp, 1)));
            Repository<IDmpChannelRepository>().DeleteDmpChannels(dmp);
            Repository<IDmpCommandRepository>().DeleteDmpCommands(dmp);
            FlushAndClear();
            // Single throws unless exactly one row is left, so each check proves dmp's row is gone
            // and other's is kept. The status value was never deleted directly, so its absence
            // shows DeleteDmpCommands takes the values under dmp's commands along.
            Assert.Equal(new[] { other.Id, other.Id, other.Id }, new[] { Repository<IDmpChannelAlertRepository>().All().Single().Id.DmpChannel.Id.Dmp.Id,
                                                                         Repository<IDmpChannelRepository>().All().Single().Id.Dmp.Id,
                                                                         Repository<IDmpStatusValueRepository>().All().Single().Id.DmpStatus.Id.DmpCommand.Id.Dmp.Id });

            // Other's alert is removed explicitly before the dmps and devices are deleted; the
            // counts then expect dmp commands and notes to be gone too, though neither of their
            // repositories was asked to delete.
            Repository<IDmpChannelAlertRepository>().Delete(Repository<IDmpChannelAlertRepository>().All());
            Repository<IDmpRepository>().DeleteAll();
            Repository<IDeviceRepository>().DeleteAll();
            FlushAndClear();
            Assert.Equal(new[] { 0L, 0L, 0L, 0L }, new[] { Repository<IDmpRepository>().Count(), Repository<IDeviceRepository>().Count(),
                                                           Repository<IDmpCommandRepository>().Count(), Repository<IDmpNoteRepository>().Count() });
        }

        [Fact]
        public void UpdateNewestReportTimestampOnlyMovesItForward()
        {
            Dmp dmp = Save(new Dmp { Device = NewDevice(1), NewestReport = Today });
            FlushAndClear();

            var dmps = Repository<IDmpRepository>();
            // A day earlier than the stored NewestReport is ignored and a day later replaces it;
            // FlushAndClear before each Get makes the read come from the database.
            dmps.UpdateNewestReportTimestamp(dmp.Id, Today.AddDays(-1));
            FlushAndClear();
            Assert.Equal(Today, dmps.Get(dmp.Id).NewestReport);
            dmps.UpdateNewestReportTimestamp(dmp.Id, Today.AddDays(1));
            FlushAndClear();
            Assert.Equal(Today.AddDays(1), dmps.Get(dmp.Id).NewestReport);
        }

        #endregion

        #region DmpChannel and DmpChannelAlert

        [Fact]
        public void GetPendingRequestsTakesTheFirstRequestedChannelsOfTheDmp()
        {
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            // Saved out of order, with channel 2 not requested, so the order of the result has to
            // come from the query.
            foreach (int number in new[] { 4, 2, 3, 1 })
            {
                Save(new DmpChannel(dmp, number) { Request = number != 2 });
            }
            Save(new DmpChannel(other, 1) { Request = true });
            FlushAndClear();

            var channels = Repository<IDmpChannelRepository>();
            // Pending requests are the requested channels of dmp by ascending number, cut to the
            // count: 2 gives 1 and 3, 10 gives all three, and other's channel 1 never appears.
            Assert.Equal(new[] { 1, 3 }, channels.GetPendingRequests(dmp, 2).Select(x => x.Id.ChannelNumber));
            Assert.Equal(new[] { 1, 3, 4 }, channels.GetPendingRequests(dmp, 10).Select(x => x.Id.ChannelNumber));
        }

        [Fact]
        public void GetOverdueAlertResponsesTakesResponsesPendingForLongerThanTheHours()
        {
            DmpChannel channel = Save(new DmpChannel(NewDmp(NewDevice(1), true), 1));
            // Three cases against a two-hour limit: a response pending for five hours is overdue,
            // one pending since now is not yet, and a current alert five hours old is not pending
            // at all, so only Upper offset 0 is expected back.
            Save(new DmpChannelAlert(channel, 0, AlertThresholdType.Upper) { Status = ExchangeStatusId.ResponsePending, LastUpdated = Now.AddHours(-5) });
            Save(new DmpChannelAlert(channel, 1, AlertThresholdType.Upper) { Status = ExchangeStatusId.ResponsePending, LastUpdated = Now });
            Save(new DmpChannelAlert(channel, 0, AlertThresholdType.Lower) { Status = ExchangeStatusId.Current, LastUpdated = Now.AddHours(-5) });
            FlushAndClear();

            DmpChannelAlert overdue = Repository<IDmpChannelAlertRepository>().GetOverdueAlertResponses(2).Single();
            Assert.Equal(new object[] { AlertThresholdType.Upper, 0 }, new object[] { overdue.Id.Type, overdue.Id.Offset });
        }

        #endregion

        #region DmpCommand, DmpStatusValue and DmpStatus

        [Fact]
        public void ModifiedCommandsAreThoseWithValuesWaitingToChange()
        {
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            Parameter parameter = NewParameter(1);
            // Commands are made in the order 3, 2, 1; command 2 has only a current value, command
            // 1 has two pending values, and command 4 belongs to other.
            NewValue(NewDmpCommand(dmp, NewCommand(3)), parameter, 0, ExchangeStatusId.ChangePending, Now);
            NewValue(NewDmpCommand(dmp, NewCommand(2)), parameter, 0, ExchangeStatusId.Current, Now);
            DmpCommand first = NewDmpCommand(dmp, NewCommand(1));
            NewValue(first, parameter, 0, ExchangeStatusId.ChangePending, Now);
            NewValue(first, parameter, 1, ExchangeStatusId.ChangePending, Now);
            NewValue(NewDmpCommand(other, NewCommand(4)), parameter, 0, ExchangeStatusId.ChangePending, Now);
            FlushAndClear();

            var dmpCommands = Repository<IDmpCommandRepository>();
            // Modified commands come by ascending command id, command 1 once despite its two
            // pending values, and the count cuts the list: 1 gives just command 1.
            Assert.Equal(new[] { 1, 3 }, dmpCommands.GetModifiedCommands(dmp, 10).Select(x => x.Id.Command.Id));
            Assert.Equal(new[] { 1 }, dmpCommands.GetModifiedCommands(dmp, 1).Select(x => x.Id.Command.Id));
            Assert.Equal(new[] { 1, 3 }, Repository<IDmpStatusValueRepository>().GetModifiedCommandIds(dmp, 10));
            Assert.Equal(new[] { 1, 3 }, Repository<IDmpStatusRepository>().GetModifiedCommandIds(dmp, 10));
        }

        [Fact]
        public void DmpCommandsAreFoundForProcessingAndAsPendingRequests()
        {
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            NewDmpCommand(dmp, NewCommand(4)).Request = true;
            NewDmpCommand(dmp, NewCommand(2)).CommandStatus = CommandStatusId.Error;
            NewDmpCommand(dmp, NewCommand(3));
            NewDmpCommand(dmp, NewCommand(1)).Request = true;
            NewDmpCommand(other, NewCommand(5)).Request = true;
            // Command 2 is requested as well, but its status is Error, which keeps it out of the
            // pending requests below.
            dmp.Commands.Single(x => x.Id.Command.Id == 2).Request = true;
            FlushAndClear();

            var dmpCommands = Repository<IDmpCommandRepository>();
            Assert.Equal(3, dmpCommands.GetCommandForProcessing(dmp, 3).Id.Command.Id);
            Assert.Null(dmpCommands.GetCommandForProcessing(dmp, 5));
            // Requested commands of dmp, ascending and cut to the count: 1 and 4 with room for
            // ten, only 1 with room for one; command 5 belongs to other.
            Assert.Equal(new[] { 1, 4 }, dmpCommands.GetPendingRequests(dmp, 10).Select(x => x.Id.Command.Id));
            Assert.Equal(new[] { 1 }, dmpCommands.GetPendingRequests(dmp, 1).Select(x => x.Id.Command.Id));
        }

        [Fact]
        public void StatusValuesComeInOffsetOrderAndOverdueOnesAreFound()
        {
            Dmp dmp = NewDmp(NewDevice(1), true);
            DmpCommand dmpCommand = NewDmpCommand(dmp, NewCommand(1));
            Parameter array = NewParameter(1), single = NewParameter(2);
            foreach (int offset in new[] { 2, 0, 1 })
            {
                NewValue(dmpCommand, array, offset, ExchangeStatusId.Current, Now.AddHours(-5));
            }
            NewValue(dmpCommand, single, 0, ExchangeStatusId.ResponsePending, Now.AddHours(-5));
            NewValue(NewDmpCommand(dmp, NewCommand(2)), single, 0, ExchangeStatusId.ResponsePending, Now);
            // Flushed but not cleared, so dmpCommand and its statuses stay attached to the session
            // and arrayStatus can be taken from them in memory and handed to the repository.
            UnitOfWork.Session.Flush();

            var values = Repository<IDmpStatusValueRepository>();
            DmpStatus arrayStatus = dmpCommand.DmpStatus.Single(x => x.Id.Parameter == array);
            // Values saved at offsets 2, 0, 1 come back ordered 0, 1, 2, and GetValue gives the
            // offset-0 value, whose text NewValue made "v0".
            Assert.Equal(new[] { 0, 1, 2 }, values.GetValueArray(arrayStatus).Select(x => x.Id.Offset));
            Assert.Equal("v0", values.GetValue(arrayStatus).Value);
            // Only the response on command 1, parameter 2, is both pending and older than two
            // hours; the array values are current and the pending value on command 2 is new.
            DmpStatusValue overdue = values.GetOverdueCommandResponses(2).Single();
            Assert.Equal(new[] { 1, 2 }, new[] { overdue.Id.DmpStatus.Id.DmpCommand.Id.Command.Id, overdue.Id.DmpStatus.Id.Parameter.Id });
        }

        [Fact]
        public void DmpStatusIsListedByCommandAndParameter()
        {
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            Parameter p1 = NewParameter(1), p2 = NewParameter(2);
            Command command = NewCommand(1);
            // Command 2 is attached before command 1 and parameter 2 before parameter 1, and
            // command 1 is shared with other, so the ordering and the dmp filter both have to come
            // from the queries.
            DmpCommand second = NewDmpCommand(dmp, NewCommand(2)), first = NewDmpCommand(dmp, command);
            NewValue(second, p1, 0, ExchangeStatusId.Current, Now);
            NewValue(first, p2, 0, ExchangeStatusId.Current, Now);
            NewValue(first, p1, 0, ExchangeStatusId.Current, Now);
            NewValue(NewDmpCommand(other, command), p1, 0, ExchangeStatusId.Current, Now);
            FlushAndClear();

            var statuses = Repository<IDmpStatusRepository>();
            // Statuses are listed by command id, then parameter id, shown as command/parameter
            // pairs; other's status for command 1 is left out.
            Assert.Equal(new[] { "1/1", "1/2", "2/1" }, statuses.GetDmpStatus(dmp.Id).Select(x => x.Id.DmpCommand.Id.Command.Id + "/" + x.Id.Parameter.Id));
            Assert.Equal(new[] { 1, 2 }, statuses.GetDmpStatusForCommandProcessing(dmp.Id, 1).Select(x => x.Id.Parameter.Id));
            Assert.Equal(new[] { 1, 2 }, statuses.GetOutgoingCommandStatus(dmp, command).Select(x => x.Id.Parameter.Id));
        }

        [Fact]
        public void OutgoingCommandsCarryThePendingAndRequiredParameters()
        {
            Dmp dmp = NewDmp(NewDevice(1), true);
            DmpCommand changed = NewDmpCommand(dmp, NewCommand(1)), unchanged = NewDmpCommand(dmp, NewCommand(2));
            Parameter rate = NewParameter(1), name = NewParameter(2), other = NewParameter(3);
            name.Enclose = true;
            NewValue(changed, rate, 0, ExchangeStatusId.ChangePending, Now).Value = "60";
            // Marks the status of parameter 2, reached through the value's id, as required while
            // its value stays current.
            NewValue(changed, name, 0, ExchangeStatusId.Current, Now).Id.DmpStatus.Required = true;
            NewValue(changed, other, 0, ExchangeStatusId.Current, Now);
            NewValue(unchanged, rate, 0, ExchangeStatusId.Current, Now);
            FlushAndClear();

            OutgoingTextCommand command = Repository<IDmpStatusRepository>().GetOutgoingCommands(dmp).Single();
            // Only command 1 has a pending change, so it is the single outgoing command. Its text
            // has a comma-led Token=value pair for parameter 1, whose change is pending, and for
            // parameter 2, current but required and quoted because Enclose is set; parameter 3 is
            // neither and is left out.
            Assert.Equal(new object[] { 1, ",P1=60,P2=\"v0\"" }, new object[] { command.Command.Id, command.ParameterText });
        }

        [Fact]
        public void UsedValuesAreAStatusSliceWhoseUpdateLeavesTheOtherValuesAlone()
        {
            Dmp dmp = NewDmp(NewDevice(1), true);
            DmpCommand dmpCommand = NewDmpCommand(dmp, NewCommand(1));
            Parameter array = NewParameter(1);
            for (int offset = 0; offset < 5; offset++)
            {
                NewValue(dmpCommand, array, offset, ExchangeStatusId.ChangePending, Now);
            }
            UnitOfWork.Session.Flush();

            var statuses = Repository<IDmpStatusRepository>();
            Assert.Null(statuses.GetStatusAndAllValues(dmpCommand, NewParameter(2)));
            Assert.Equal(5, statuses.GetStatusAndAllValues(dmpCommand, array).Values.Count);
            // The last two arguments pick offsets 1 and 2 out of the five values.
            DmpStatus used = statuses.GetStatusAndUsedValues(dmpCommand, array, 1, 2);
            Assert.Equal(new[] { 1, 2 }, used.Values.Select(x => x.Id.Offset));
            statuses.SetDmpStatusExchangeStatus(ExchangeStatusId.ResponsePending, used);
            FlushAndClear();

            // After FlushAndClear the values are read back from the database: only the two used
            // values moved to ResponsePending, and offsets 0, 3 and 4 are still ChangePending.
            Assert.Equal(new[] { "0 ChangePending", "1 ResponsePending", "2 ResponsePending", "3 ChangePending", "4 ChangePending" },
                         Repository<IDmpStatusValueRepository>().All().OrderBy(x => x.Id.Offset).Select(x => x.Id.Offset + " " + x.Status));
        }

        [Fact]
        public void DeleteExistingStatusItemsRemovesTheDmpsStatusesAndValues()
        {
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            Parameter parameter = NewParameter(1);
            Command command = NewCommand(1);
            NewValue(NewDmpCommand(dmp, command), parameter, 0, ExchangeStatusId.Current, Now);
            NewValue(NewDmpCommand(dmp, NewCommand(2)), parameter, 0, ExchangeStatusId.Current, Now);
            NewValue(NewDmpCommand(other, command), parameter, 0, ExchangeStatusId.Current, Now);
            FlushAndClear();

            // Removes the statuses and values of both of dmp's commands; other's status on the
            // shared command 1 is kept, as the two checks expect.
            Repository<IDmpStatusRepository>().DeleteExistingStatusItems(dmp);
            FlushAndClear();

            Assert.Equal(new[] { other.Id }, Repository<IDmpStatusRepository>().All().Select(x => x.Id.DmpCommand.Id.Dmp.Id));
            Assert.Equal(new[] { other.Id }, Repository<IDmpStatusValueRepository>().All().Select(x => x.Id.DmpStatus.Id.DmpCommand.Id.Dmp.Id));
        }

        #endregion

        #region DmpRequest and DmpRequestValue

        [Fact]
        public void RequestsAndTheirValuesAreTheDmpsOwn()
        {
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            Command command = NewCommand(1);
            Parameter p1 = NewParameter(1), p2 = NewParameter(2);
            // Values are given out of order: parameter 2 at indexes 1 and 0, parameter 1 at index
            // 0; two more requests of dmp carry no values, and other gets one.
            DmpRequest request = NewRequest(dmp, command, (p2, 1), (p1, 0), (p2, 0));
            NewRequest(dmp, command);
            NewRequest(dmp, command);
            NewRequest(other, command, (p1, 0));
            FlushAndClear();

            // The values of the one request come ordered by parameter id, then index, whatever
            // order they were added in.
            Assert.Equal(new[] { "1/0", "2/0", "2/1" }, Repository<IDmpRequestValueRepository>().GetValuesForRequest(request.Id)
                                                              .Select(x => x.Id.DmpRequestParameter.Id.Parameter.Id + "/" + x.Id.Index));
            var requests = Repository<IDmpRequestRepository>();
            // The count caps the result at two of dmp's three requests; with room for ten all
            // three come back and other's request does not.
            Assert.Equal(2, requests.GetRequestsForDmp(dmp, 2).Count);
            Assert.Equal(new[] { dmp.Id, dmp.Id, dmp.Id }, requests.GetRequestsForDmp(dmp, 10).Select(x => x.Dmp.Id));
        }

        /// <summary>
        /// Builds a request from (parameter, index) pairs: the first pair for a parameter adds a
        /// DmpRequestParameter to the request, later pairs for it reuse that one, and each pair
        /// adds one value. Only the request itself is passed to Save.
        /// </summary>
        private DmpRequest NewRequest(Dmp dmp, Command command, params (Parameter Parameter, int Index)[] values)
        {
            var request = new DmpRequest(dmp, command);
            foreach (var value in values)
            {
                DmpRequestParameter parameter = request.Parameters.FirstOrDefault(x => x.Id.Parameter == value.Parameter);
                if (parameter == null)
                {
                    parameter = new DmpRequestParameter { Id = new DmpRequestParameterId(request, value.Parameter) };
                    request.Parameters.Add(parameter);
                }
                parameter.Values.Add(new DmpRequestValue { Id = new DmpRequestValueId(parameter, value.Index) });
            }
            return Save(request);
        }

        #endregion
    }
}
