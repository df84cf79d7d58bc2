using System;
using System.Runtime.InteropServices;

namespace PCAT.Utilities
{
    /// <summary>
    /// Calls into user32 for the window's system menu.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// The Close item of the system menu.
        /// </summary>
        public const uint SC_CLOSE = 0xF060;

        /// <summary>
        /// EnableMenuItem flag that enables the item.
        /// </summary>
        public const uint MF_ENABLED = 0x0000;

        /// <summary>
        /// Gets the window's system menu; bRevert true resets it to the default menu.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// Enables, disables or greys out a menu item.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
    }
}
