/*
 * Turns binary data into uppercase hexadecimal text, two digits per byte, from either a byte
 * sequence or a message stream. It also shortens strings for display and marks the cut with a
 * trailing ellipsis.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Hyperion.Common.Core.IO;

namespace Hyperion.Common.Core
{
        public static class Conversion
        {
                /// <summary>
                /// Each byte becomes two hex digits, so { 0x0A, 0xFF } gives "0AFF". An empty
                /// sequence gives "".
                /// </summary>
                public static string BinaryDataToAscii(IEnumerable<byte> data)
                {
                        StringBuilder builder = new StringBuilder();

                        foreach (byte b in data)
                        {
                                builder.AppendFormat("{0:X2}", b);
                        }

                        return builder.ToString().ToUpper();
                }

                public static string BinaryDataToAscii (BinaryMessageStream stream)
                {
                        StringBuilder builder = new StringBuilder ();

                        // The caller's read position is saved so the dump can start from the
                        // beginning and then put the position back.
                        long pos = stream.Position;

                        stream.Rewind();

                        int ch = -1;

                        // ReadByte returns -1 at the end of the stream, which ends the loop.
                        while ((ch = stream.ReadByte()) != -1)
                        {
                                builder.AppendFormat ("{0:X2}", ch);
                        }

                        // rewind the stream back where is was
                        stream.Position = pos;

                        return builder.ToString().ToUpper();
                }

                public static string Truncate(string input, int length)
                {
                        if (string.IsNullOrEmpty(input))
                        {
                                return "";
                        }

                        // Example: "abcdef" with length 3 gives "abc...", so the result can be
                        // three characters longer than length. A negative length reaches
                        // Substring, which throws.
                        if (input.Length <= length)
                        {
                                return input;
                        }

                        return input.Substring(0, length) + "...";
                }
        }
}
