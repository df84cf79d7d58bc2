namespace PCAT.Commands
{
    /// <summary>
    /// One command of the test command file.
    /// </summary>
    public class TestCommand
    {
        /// <summary>
        /// Gets or sets the name the handlers look the command up by, in lower case.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the text sent to the unit.
        /// </summary>
        public string CommandText { get; set; }

        /// <summary>
        /// Gets or sets the text shown before the command is sent.
        /// </summary>
        public string SendingText { get; set; }

        /// <summary>
        /// Gets or sets the text logged when a threaded test starts.
        /// </summary>
        public string InfoText { get; set; }
    }
}
