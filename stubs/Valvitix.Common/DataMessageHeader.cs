// Stand-in for Valvitix.Common.DataMessageHeader from the maker's common library, which is not
// available here. Written from its one caller (serial download and upload of report files).
using System;
using System.Runtime.InteropServices;

namespace Valvitix.Common
{
    /// <summary>
    /// The binary header at the start of a downloaded report file: 14 bytes, packed, little-endian,
    /// in field order (ident as 4 one-byte characters). <see cref="GetBytes"/> writes it and
    /// <see cref="Memory.MemCopy{T}"/> reads it back.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct DataMessageHeader
    {
        /// <summary>The four identification characters, e.g. "CSS+".</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] ident;

        /// <summary>The command id of the message.</summary>
        public ushort commandId;

        /// <summary>The id of the device the data came from.</summary>
        public uint deviceId;

        /// <summary>The device key.</summary>
        public ushort deviceKey;

        /// <summary>The route code of the device.</summary>
        public short routeCode;

        /// <summary>
        /// Returns the header's bytes in its marshalled layout.
        /// </summary>
        public byte[] GetBytes()
        {
            int size = Marshal.SizeOf(typeof(DataMessageHeader));
            byte[] bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(this, buffer, false);
                Marshal.Copy(buffer, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            return bytes;
        }
    }
}
