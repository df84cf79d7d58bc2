using System.Windows.Forms;

namespace PCAT.Core
{
    /// <summary>
    /// A worker thread's device and test, and the picture box that shows its result.
    /// </summary>
    public class ThreadOperationWithPictureBoxControl : ThreadOperationParameters
    {
        public PictureBox PictureBox { get; set; }

        public TestType TestType { get; set; }
    }
}
