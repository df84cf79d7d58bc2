using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using Newtonsoft.Json;

namespace PCAT.Commands
{
    /// <summary>
    /// The commands of the test command file, TestCommands.json beside the program.
    /// </summary>
    public class TestCommands
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The test command file's name.
        /// </summary>
        public const string FILENAME = "TestCommands.json";

        /// <summary>
        /// Gets or sets the commands of the Panel Test, Final Test, Returns and MCA tabs.
        /// </summary>
        public List<TestCommand> Panel { get; set; }

        /// <summary>
        /// Gets or sets the commands of the Unit Commands tab.
        /// </summary>
        public List<TestCommand> Unit { get; set; }

        public TestCommands()
        {
            Panel = new List<TestCommand>();
            Unit = new List<TestCommand>();
        }

        /// <summary>
        /// Reads the test command file. Returns null when it is missing or cannot be read.
        /// </summary>
        /// <param name="path">The file to read; empty means the file beside the program</param>
        public static TestCommands Load(string path = "")
        {
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FILENAME);
            }

            try
            {
                return JsonConvert.DeserializeObject<TestCommands>(File.ReadAllText(path));
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Failed to load the test commands from '{0}'", path), ex);
                return null;
            }
        }
    }
}
