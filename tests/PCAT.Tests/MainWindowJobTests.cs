using System;
using Xunit;

namespace PCAT.Tests
{
    /// <summary>
    /// The main window's own jobs (menus, top bar, console) on the bench, through the handlers the
    /// Designer wires.
    /// </summary>
    [Collection("settings file")]
    public class MainWindowJobTests : IClassFixture<PcatBench>, IDisposable
    {
        private readonly PcatBench _bench;

        public MainWindowJobTests(PcatBench bench)
        {
            _bench = bench;
        }

        public void Dispose()
        {
            _bench.Stop();
        }

        [Fact]
        public void ClearEmptiesTheConsole()
        {
            _bench.Start();
            _bench.Connect();
            Assert.Contains("Device is now connected", _bench.Console);

            _bench.Click("_clearConsoleButton");

            Assert.Equal(string.Empty, _bench.Console);
        }
    }
}
