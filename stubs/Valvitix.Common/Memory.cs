// Stand-in for Valvitix.Common.Memory from the maker's common library, which is not available
// here. Written from its one caller (reading a report file's header before upload).
using System;
using System.Runtime.InteropServices;

namespace Valvitix.Common
{
    /// <summary>
    /// Raw memory helpers.
    /// </summary>
    public static class Memory
    {
        /// <summary>
        /// Reads a structure of type T from its marshalled bytes starting at offset. Throws
        /// ArgumentException if fewer bytes than the structure's size remain.
        /// </summary>
        public static T MemCopy<T>(byte[] source, int offset) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            if (offset < 0 || source.Length - offset < size)
                throw new ArgumentException("Not enough bytes for the structure", nameof(source));

            GCHandle handle = GCHandle.Alloc(source, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject() + offset, typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
