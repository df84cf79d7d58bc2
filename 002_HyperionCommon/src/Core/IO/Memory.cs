using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Hyperion.Common.Core.IO
{
    /// <summary>
    /// Copies raw bytes from a message stream into packed structures.
    /// </summary>
    public static class Memory
    {
        /// <summary>
        /// Reads Marshal.SizeOf(T) bytes from the stream's current position, advancing it, and lays
        /// them over a T field by field in the machine's byte order. Throws IOException when fewer
        /// bytes remain.
        /// </summary>
        public static T MemCopy<T>(BinaryMessageStream stream) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));

            if (!stream.DataAvailable(size))
            {
                throw new IOException(string.Format("Not enough data in stream for {0} ({1} bytes)", typeof(T).Name, size));
            }

            byte[] data = stream.ReadBytes(size);

            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
