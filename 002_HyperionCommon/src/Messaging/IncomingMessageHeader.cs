using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// Header at the start of every device message: a 4-character ident ("CSS," for text, "CSS+"
    /// for binary), the route code, the device id and the command id. Sequential layout with
    /// Pack = 1 maps the struct byte for byte onto a binary message, so SIZE is 4 + 2 + 4 + 2 = 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IncomingMessageHeader
    {
        public const int IDENT_LENGTH = 4;

        public static readonly int SIZE = Marshal.SizeOf(typeof(IncomingMessageHeader));

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = IDENT_LENGTH)]
        public byte[] IdentBytes;

        public short RouteCode;

        public int DeviceId;

        public short CommandId;

        /// <summary>
        /// The ident bytes as ASCII text; "" while no bytes are held. Setting it keeps the first
        /// four characters, padding shorter text with zero bytes.
        /// </summary>
        public string Ident
        {
            get { return IdentBytes == null ? "" : Encoding.ASCII.GetString(IdentBytes); }
            set
            {
                IdentBytes = new byte[IDENT_LENGTH];
                if (!string.IsNullOrEmpty(value))
                {
                    Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, IDENT_LENGTH), IdentBytes, 0);
                }
            }
        }

        /// <summary>
        /// Clears every field and allocates the ident bytes.
        /// </summary>
        public void Initialise()
        {
            IdentBytes = new byte[IDENT_LENGTH];
            RouteCode = 0;
            DeviceId = 0;
            CommandId = 0;
        }
    }
}
