using System;
using System.Linq;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.IoC.Castle;
using Hyperion.Common.IoC.Castle.Factory;
using Hyperion.Common.UnitOfWork;
using Xunit;

namespace Hyperion.Common.Tests
{
    /// <summary>
    /// Each test runs in a unit of work of its own that is never committed, so it leaves nothing in
    /// the database. Flushing and clearing the session makes what is read next come from MariaDB.
    /// </summary>
    [Collection("Database")]
    public abstract class DatabaseTest : IDisposable
    {
        protected static readonly DateTime Today = DateTime.UtcNow.Date;

        protected readonly DatabaseFixture Database;
        protected readonly IUnitOfWork UnitOfWork;

        protected DatabaseTest(DatabaseFixture database)
        {
            Database = database;
            UnitOfWork = CastleContainer.Instance.Resolve<IUnitOfWork>();
        }

        public void Dispose()
        {
            UnitOfWork.Dispose();
        }

        protected T Repository<T>()
        {
            return RepositoryFactory.GetRepository<T>(UnitOfWork);
        }

        protected void FlushAndClear()
        {
            UnitOfWork.Session.Flush();
            UnitOfWork.Session.Clear();
        }

        protected T Save<T>(T entity) where T : AggregateRoot
        {
            UnitOfWork.Create(entity);
            return entity;
        }

        protected Device NewDevice(long serialNumber)
        {
            return Save(new Device { Id = serialNumber });
        }

        protected Dmp NewDmp(Device device, bool active)
        {
            return Save(new Dmp { Device = device, Name = "dmp", Active = active });
        }

        protected Command NewCommand(int id)
        {
            return Save(new Command { Id = id, Name = "C" + id });
        }

        protected Parameter NewParameter(int id)
        {
            return Save(new Parameter { Id = id, Token = "P" + id });
        }

        protected DmpCommand NewDmpCommand(Dmp dmp, Command command)
        {
            var dmpCommand = new DmpCommand(dmp, command);
            dmp.Commands.Add(dmpCommand);
            return Save(dmpCommand);
        }

        /// <summary>
        /// Adds a value to the command's status for the parameter, making the status if it has none.
        /// </summary>
        protected DmpStatusValue NewValue(DmpCommand dmpCommand, Parameter parameter, int offset, ExchangeStatusId status, DateTime lastUpdated)
        {
            DmpStatus dmpStatus = dmpCommand.DmpStatus.FirstOrDefault(x => x.Id.Parameter == parameter);
            if (dmpStatus == null)
            {
                dmpStatus = new DmpStatus(dmpCommand, parameter);
                dmpCommand.DmpStatus.Add(dmpStatus);
            }

            var value = new DmpStatusValue(dmpStatus, offset, "v" + offset) { Status = status, LastUpdated = lastUpdated };
            dmpStatus.Values.Add(value);
            return value;
        }
    }
}
