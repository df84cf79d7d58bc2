/*
 * Runs the library end to end in two separate units of work resolved from the Castle container.
 * Save builds a Device, its Dmp and a Report with four readings, creates them through the
 * repositories and commits, returning the report's id. Print then loads the active Dmp by the same
 * serial number and the report with its readings by that id, and writes them to the console. The
 * container must be bootstrapped before either runs and is released in Main's finally, whether
 * they succeed or throw.
 */
using System;
using System.Configuration;
using System.Linq;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.IoC.Castle;
using Hyperion.Common.IoC.Castle.Factory;
using Hyperion.Common.IoC.Castle.Installer;
using Hyperion.Common.Repository;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Example
{
    /// <summary>
    /// The library's example: bootstraps the container against a MySQL or MariaDB database, creates
    /// the schema, saves a device with a measurement point and a report of readings, then reads them
    /// back and prints them.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Serves as the Device's Id when saving and as the key for finding its active Dmp when
        /// printing, so both steps work on the same device.
        /// </summary>
        private const long SERIAL_NUMBER = 1001;

        /// <summary>
        /// Usage: Hyperion.Example.exe ["connection string"]. Without an argument the connection
        /// string named Hyperion in the config file is used. Every mapped table is dropped and made
        /// anew.
        /// </summary>
        public static void Main(string[] args)
        {
            // If no argument is given and the config has no Hyperion entry, the indexer returns
            // null and reading ConnectionString throws NullReferenceException.
            string connectionString = args.Length > 0
                ? args[0]
                : ConfigurationManager.ConnectionStrings["Hyperion"].ConnectionString;

            CastleContainer.Bootstrap(new TypedFactoryFacilityInstaller(),
                                      new NHibernateFacilityInstaller(DatabaseType.MySql, connectionString, true, false, false, false),
                                      new UnitOfWorkInstaller(),
                                      new RepositoryInstaller());
            try
            {
                // Save commits and disposes its unit of work before Print resolves a new one, so
                // Print reads back what was written rather than the objects still held in memory.
                long reportId = Save();
                Print(reportId);
            }
            finally
            {
                // Runs even when Save or Print throws, so the container is always released.
                CastleContainer.Release();
            }
        }

        private static long Save()
        {
            using (IUnitOfWork unitOfWork = CastleContainer.Instance.Resolve<IUnitOfWork>())
            {
                // Midnight UTC today, so the report runs from midnight yesterday to midnight
                // today.
                DateTime now = DateTime.UtcNow.Date;
                Device device = new Device { Id = SERIAL_NUMBER, Address = "Pump house 3", Position = new GpsPosition(51.5f, -0.12f), Created = now, LastUpdated = now };
                Dmp dmp = new Dmp { Device = device, Name = device.GetDefaultDmpName(), Position = device.Position, Active = true, Created = now };
                Report report = new Report { Type = ReportTypeId.Report, Dmp = dmp, Device = device, StartTimestamp = now.AddDays(-1), EndTimestamp = now, LogRate = 900 };
                // Four hourly readings starting at StartTimestamp; for hour 2 the reading is at
                // 02:00 with Min 3.5, Max 4.5 and Avg 4.
                for (int hour = 0; hour < 4; hour++)
                {
                    report.Readings.Add(new Reading { Report = report, ChannelNumber = 1, Timestamp = report.StartTimestamp.AddHours(hour), Min = 1.5f + hour, Max = 2.5f + hour, Avg = 2f + hour, ReadingStatus = ReadingStatusCode.Valid });
                }

                // Created in reference order: the Dmp points at the Device, and the Report points
                // at both.
                RepositoryFactory.GetRepository<IDeviceRepository>(unitOfWork).Create(device);
                RepositoryFactory.GetRepository<IDmpRepository>(unitOfWork).Create(dmp);
                // Create returns an object, and the cast throws InvalidCastException unless it
                // holds a boxed long.
                long reportId = (long)RepositoryFactory.GetRepository<IReportRepository>(unitOfWork).Create(report);
                unitOfWork.Commit();
                return reportId;
            }
        }

        private static void Print(long reportId)
        {
            using (IUnitOfWork unitOfWork = CastleContainer.Instance.Resolve<IUnitOfWork>())
            {
                Dmp dmp = RepositoryFactory.GetRepository<IDmpRepository>(unitOfWork).GetActiveDmpForDevice(SERIAL_NUMBER);
                Report report = RepositoryFactory.GetRepository<IReportRepository>(unitOfWork).GetReportWithReadings(reportId);

                Console.WriteLine("Device {0}: {1} at {2}", dmp.Device.Id, dmp.Device.Address, dmp.Device.Position);
                Console.WriteLine("Dmp {0}: {1}, active {2}", dmp.Id, dmp.Name, dmp.Active);
                Console.WriteLine("Report {0}: {1}", report.Id, report);
                // Sorted here because the code does not fix the order in which the loaded readings
                // come back.
                foreach (Reading reading in report.Readings.OrderBy(r => r.Timestamp))
                {
                    Console.WriteLine("  {0:yyyy-MM-dd HH:mm} channel {1}: min {2} max {3} avg {4} {5}",
                                      reading.Timestamp, reading.ChannelNumber, reading.Min, reading.Max, reading.Avg, reading.ReadingStatus);
                }
            }
        }
    }
}
