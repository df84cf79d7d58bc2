using System.Windows.Forms;

namespace PCAT.Core
{
    /// <summary>
    /// A worker thread's device and test command, and the control that keeps the focus while the
    /// test runs.
    /// </summary>
    public class ThreadOperationWithTestCommandAndControl : ThreadOperationWithCommandParameters
    {
        public Control Control { get; set; }
    }
}
