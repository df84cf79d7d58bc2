using PCAT.Commands;

namespace PCAT.Core
{
    /// <summary>
    /// A worker thread's device, and the test command it sends.
    /// </summary>
    public class ThreadOperationWithCommandParameters : ThreadOperationParameters
    {
        public TestCommand TestCommand { get; set; }

        public TestType TestType { get; set; }
    }
}
