/*
 * Tests the repository queries against a database supplied by the shared fixture. Each test adds
 * rows through the repositories or the base class's Save, calls FlushAndClear, and then checks
 * that the queries pick out only the matching rows, in the expected order and page. Rows that
 * should not match are always added alongside. A query that ignored its filter would therefore
 * fail a count or sequence assert. The exact totals assume each test sees only the rows it added
 * itself.
 */
using System;
using System.Linq;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Repository;
using NHibernate;
using Xunit;

namespace Hyperion.Common.Tests
{
    /// <summary>
    /// The queries of the message, log, report, reading and schema repositories on MariaDB, each on
    /// rows that match and rows that do not.
    /// </summary>
    public class MessageRepositoryTests : DatabaseTest
    {
        public MessageRepositoryTests(DatabaseFixture database) : base(database)
        {
        }

        #region Messages and logs

        [Fact]
        public void MessageCountsCountTheirOwnKind()
        {
            var received = Repository<IReceivedMessageRepository>();
            received.AddProcessedCommand(null, null, Today, CommsType.Sms, MessageType.Text, "+44", "a", "");
            received.AddUnprocessedCommand(null, null, Today, CommsType.Sms, MessageType.Text, "+44", "b", "");
            received.AddUnprocessedCommand(null, null, Today, CommsType.Sms, MessageType.Text, "+44", "c", "");
            Repository<IInactiveMessageRepository>().Add(1, Today, CommsType.Sms, MessageType.Text, "+44", "d");
            Repository<IInvalidMessageRepository>().Add(1, Today, "+44", "e", "bad", CommsType.Sms, MessageType.Text);
            Repository<IInvalidMessageRepository>().Add(1, Today, "+44", "f", "bad", CommsType.Sms, MessageType.Text);
            Repository<ISentMessageRepository>().AddSentMessage("+44", "", "", "g", CommsType.Sms, MessageType.Text, 1, Dmp.INVALID_ID);
            FlushAndClear();

            // Each count is expected to cover only its own kind: one processed and two unprocessed
            // received messages, one inactive, two invalid and one sent, although all were added
            // in the same session.
            Assert.Equal(new[] { 1, 2, 1, 2, 1 }, new[] { received.GetProcessedMessageCount(), received.GetUnprocessedMessageCount(),
                                                             Repository<IInactiveMessageRepository>().GetInactiveMessageCount(),
                                                             Repository<IInvalidMessageRepository>().GetInvalidMessageCount(),
                                                             Repository<ISentMessageRepository>().GetMessageCount() });
        }

        [Fact]
        public void ReceivedMessagesArePagedInTheirSortOrder()
        {
            var received = Repository<IReceivedMessageRepository>();
            // Five processed messages one hour apart, p0 at Today through p4 four hours later,
            // plus one unprocessed message that must not appear in the processed pages.
            for (int hour = 0; hour < 5; hour++)
            {
                received.AddProcessedCommand(null, null, Today.AddHours(hour), CommsType.Sms, MessageType.Text, "+44", "p" + hour, "");
            }
            received.AddUnprocessedCommand(null, null, Today, CommsType.Sms, MessageType.Text, "+44", "u", "");
            FlushAndClear();

            // The first argument is a zero-based page index. Descending gives p4, p3, p2, p1, p0,
            // so page 1 of size 2 is p2, p1; ascending, page 2 of size 2 holds only the fifth
            // item, p4.
            Assert.Equal(new[] { "p2", "p1" }, received.GetProcessedMessages(1, 2, "ReceivedAt", SortOrder.Descending).Select(x => x.Content));
            Assert.Equal(new[] { "p4" }, received.GetProcessedMessages(2, 2, "ReceivedAt", SortOrder.Ascending).Select(x => x.Content));
            Assert.Equal(new[] { "u" }, received.GetUnprocessedMessages(0, 10, "ReceivedAt", SortOrder.Ascending).Select(x => x.Content));
            // Page 1 of size 10 starts past the single unprocessed row, so an empty result is
            // expected rather than an error or a wrap back to page 0.
            Assert.Empty(received.GetUnprocessedMessages(1, 10, "ReceivedAt", SortOrder.Ascending));
        }

        [Fact]
        public void PendingMessagesAreThoseDueOldestFirst()
        {
            var pending = Repository<IPendingMessageRepository>();
            // Due times are relative to the current UTC clock, so the message an hour ahead is not
            // yet due; the order -1, 1, -3 keeps the expected order from matching insertion order.
            foreach (int hours in new[] { -1, 1, -3 })
            {
                pending.Add("+44", "", "", "h" + hours, "", 0, DateTime.UtcNow.AddHours(hours), CommsType.Sms, MessageType.Text, 1, Dmp.INVALID_ID, false);
            }
            FlushAndClear();

            // Only the two past-due messages come back, oldest first; the argument caps how many,
            // so a limit of 1 keeps just h-3.
            Assert.Equal(new[] { "h-3", "h-1" }, pending.GetPendingMessages(10).Select(x => x.Content));
            Assert.Equal(new[] { "h-3" }, pending.GetPendingMessages(1).Select(x => x.Content));
        }

        [Fact]
        public void LogsComeNewestFirst()
        {
            // Hours are added as 1, 3, 2 so that newest-first output differs from both insertion
            // order and ascending order.
            foreach (int hour in new[] { 1, 3, 2 })
            {
                Save(new SystemEventLog { Timestamp = Today.AddHours(hour), SystemEventId = hour });
                Save(new UserActionLog { Timestamp = Today.AddHours(hour), Username = "u" + hour });
            }
            FlushAndClear();

            Assert.Equal(new[] { 3, 2, 1 }, Repository<ISystemEventLogRepository>().GetLogsTimestampDescending().Select(x => x.SystemEventId));
            Assert.Equal(3, Repository<ISystemEventLogRepository>().GetEventCount());
            var actions = Repository<IUserActionLogRepository>();
            // Paging here is also zero-based: page 0 of size 2 is u3, u2 and page 1 holds the
            // remaining u1.
            Assert.Equal(new[] { "u3", "u2" }, actions.GetPagedLogsWithDescendingTimestamp(0, 2).Select(x => x.Username));
            Assert.Equal(new[] { "u1" }, actions.GetPagedLogsWithDescendingTimestamp(1, 2).Select(x => x.Username));
            // The session is flushed and cleared again after DeleteAll, so the count of zero comes
            // from a fresh query.
            actions.DeleteAll();
            FlushAndClear();
            Assert.Equal(0, actions.Count());
        }

        #endregion

        #region Report and Reading

        /// <summary>
        /// Builds a report for the DMP's device starting at start, with one reading per given
        /// status, all stamped at the start time. Each reading points back to the report and is
        /// reachable only through Readings, so the tests rely on saving the report to store its
        /// readings as well.
        /// </summary>
        private Report NewReport(Dmp dmp, DateTime start, params ReadingStatusCode[] readings)
        {
            var report = new Report { Dmp = dmp, Device = dmp.Device, StartTimestamp = start };
            foreach (ReadingStatusCode status in readings)
            {
                report.Readings.Add(new Reading { Report = report, ReadingStatus = status, Timestamp = start });
            }
            return Save(report);
        }

        [Fact]
        public void ReadingsAreFoundByDmpAndReportStart()
        {
            // The second DMP and the next-day report are the rows that must be filtered out.
            Dmp dmp = NewDmp(NewDevice(1), true), other = NewDmp(NewDevice(2), true);
            Report report = NewReport(dmp, Today, ReadingStatusCode.Valid, ReadingStatusCode.Invalid);
            NewReport(dmp, Today.AddDays(1), ReadingStatusCode.Valid);
            NewReport(other, Today, ReadingStatusCode.Valid);
            FlushAndClear();

            var readings = Repository<IReadingRepository>();
            // Both readings of the matched report are expected, and none from the same DMP's
            // next-day report or from the other DMP's report with the same start.
            Assert.Equal(new[] { report.Id, report.Id }, readings.GetReadingsForDmpReport(dmp.Id, Today).Select(x => x.Report.Id));
            Assert.Equal(2, readings.GetReadingCountByReport(report.Id));
            var reports = Repository<IReportRepository>();
            // DoesReportExist gives the matching report's Id, or Report.INVALID_ID when the DMP
            // has no report starting at that time.
            Assert.Equal(new[] { report.Id, Report.INVALID_ID }, new[] { reports.DoesReportExist(dmp.Id, Today), reports.DoesReportExist(dmp.Id, Today.AddDays(2)) });
        }

        [Fact]
        public void ReportsComeWithTheChosenReadingsAndLeaveTheOthersAlone()
        {
            Report report = NewReport(NewDmp(NewDevice(1), true), Today, ReadingStatusCode.Valid, ReadingStatusCode.Invalid,
                                      ReadingStatusCode.InvalidCrc, ReadingStatusCode.Unknown, ReadingStatusCode.ValidAlarmLow);
            FlushAndClear();

            var reports = Repository<IReportRepository>();
            Report all = reports.GetReportWithReadings(report.Id);
            // NHibernateUtil.IsInitialized confirms the readings collection was loaded together
            // with the report, so using it later does not depend on a lazy load.
            Assert.True(NHibernateUtil.IsInitialized(all.Readings));
            Assert.Equal(5, all.Readings.Count);
            // An Id past the only saved report gives null instead of throwing.
            Assert.Null(reports.GetReportWithReadings(report.Id + 1));
            // Only the requested statuses are returned; sorting by the enum value makes the
            // comparison independent of the order the query returns them in.
            Assert.Equal(new[] { "ValidAlarmLow", "Invalid" }, reports.GetReportWithReadings(report.Id, new[] { ReadingStatusCode.ValidAlarmLow, ReadingStatusCode.Invalid })
                                                                      .Readings.OrderBy(x => x.ReadingStatus).Select(x => x.ReadingStatus.ToString()));
            // The readings this query treats as valid are expected to be Valid, ValidAlarmLow and
            // InvalidCrc, leaving out Invalid and Unknown.
            Assert.Equal(new[] { "Valid", "ValidAlarmLow", "InvalidCrc" }, reports.GetReportWithValidReadings(report.Id)
                                                                                  .Readings.OrderBy(x => x.ReadingStatus).Select(x => x.ReadingStatus.ToString()));
            FlushAndClear();

            // Loading the report with only some of its readings must not remove the rest, so after
            // a flush all five are still counted.
            Assert.Equal(5, Repository<IReadingRepository>().GetReadingCountByReport(report.Id));
        }

        #endregion

        #region SchemaHistory

        [Fact]
        public void SchemasAreFoundByVersionAndTheirDataTypesByOtherSchemasParameters()
        {
            // Two schemas share one data type, the second also uses a type of its own, and a third
            // type is used by no parameter.
            SchemaHistory first = Save(new SchemaHistory { Version = "1.0" }), second = Save(new SchemaHistory { Version = "2.0" });
            DataType shared = Save(new DataType { Id = 1, Name = "shared" }), own = Save(new DataType { Id = 2, Name = "own" });
            Save(new DataType { Id = 3, Name = "unused" });
            Save(new Parameter { Id = 1, DataType = shared, Schema = first });
            Save(new Parameter { Id = 2, DataType = shared, Schema = second });
            Save(new Parameter { Id = 3, DataType = own, Schema = second });
            FlushAndClear();

            var schemas = Repository<ISchemaHistoryRepository>();
            Assert.Equal(new[] { true, false }, new[] { schemas.DoesSchemaExist("2.0"), schemas.DoesSchemaExist("3.0") });
            // For the second schema only types used by parameters of other schemas count, so its
            // own type is left out. For the first schema both types of the second come back, and
            // the unused type never does. The names are sorted because the query's order is not
            // relied on.
            Assert.Equal(new[] { "shared" }, schemas.GetDataTypesUsedByOtherSchemaParameters(second.Id).Select(x => x.Name));
            Assert.Equal(new[] { "own", "shared" }, schemas.GetDataTypesUsedByOtherSchemaParameters(first.Id).Select(x => x.Name).OrderBy(x => x));
        }

        #endregion
    }
}
