using System;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Common.Core.IO
{
    /// <summary>
    /// Reads a stream of bytes composed of bits
    /// </summary>
    public class BitStreamReader
    {
        // The bits per byte
        private const int BITS_IN_BYTE = 8;

        // Private class members
        private List<byte> _stream;
        /// <summary>
        /// Bits not yet read in _current, counted from its high end; 0 once the stream is empty.
        /// </summary>
        private int _bitsAvailable;
        private byte _current;

        /// <summary>
        /// One Crc8 instance is shared by all readers.
        /// </summary>
        private static Crc8 _crc = new Crc8(CRC8_POLY.CRC8_CCITT);

        /// <summary>
        /// Returns the length of the byte stream
        /// </summary>
        public int Length { get { return _stream.Count; } }

        /// <summary>
        /// Constructs a BitStreamReader instance with the given byte stream
        /// </summary>
        /// <param name="stream"></param>
        public BitStreamReader(IEnumerable<byte> stream)
        {
            // The input is copied and the copy is consumed from the front; the caller's sequence
            // is left unchanged.
            _stream = new List<byte>(stream);
            if (_stream.Count > 0)
            {
                _bitsAvailable = BITS_IN_BYTE;
                _current = _stream[0];
            }
            else

            {
                _bitsAvailable = 0;
                _current = 0;
            }
        }

        /// <summary>
        /// Reads the given number of bits in from the stream
        /// </summary>
        /// <param name="bits"></param>
        /// <returns></returns>
        public int Read(int bits)
        {
            // Bits are read most significant first and may span bytes. With bytes 0xB4, 0xC0:
            // Read(3) gives 5 (binary 101); a following Read(7) takes the remaining 10100 and the
            // top 11 of the next byte, giving 0x53.
            int shr = 0, shl = 0, val = 0, mask = 0, read = 0;

            while (bits > 0)
            {
                if (bits <= _bitsAvailable)
                {
                    read = bits;
                    shl = _bitsAvailable - read;
                    shr = _bitsAvailable - read;
                    // The mask covers read bits sitting shl places above bit 0: for read 3 and shl
                    // 5 it is 0xE0.
                    mask = (int)(~(UInt32.MaxValue << read) << shl);
                    val |= (_current & mask) >> shr;
                }
                else
                {
                    // Takes every bit left in the current byte and shifts it above the bits still
                    // to come from later bytes.
                    read = _bitsAvailable;
                    shl = _bitsAvailable - read;
                    shr = bits - read;
                    mask = (int)(~(UInt32.MaxValue << read) << shl);
                    val |= (_current & mask) << shr;
                }

                bits -= read;
                _bitsAvailable -= read;

                // Moving on as soon as a byte is used up keeps _current on the byte for the next
                // read.
                if (CurrentDone)
                    Next();
            }

            return val;
        }

        private bool CurrentDone { get { return _bitsAvailable == 0; } }

        /// <summary>
        /// Removes the current byte from the bit stream - thus going to the
        /// next available byte
        /// </summary>
        public void Next()
        {
            // Must not be called on an empty stream: RemoveAt(0) then throws
            // ArgumentOutOfRangeException. Reading past the end, or SkipPadding on an empty
            // stream, reaches here.
            _stream.RemoveAt(0);
            if (_stream.Count > 0)
            {
                _bitsAvailable = BITS_IN_BYTE;
                _current = _stream[0];
            }
            else
            {
                _bitsAvailable = 0;
                _current = 0;
            }
        }


        /// <summary>
        /// Removes any padding bits from the bit stream
        /// </summary>
        public void SkipPadding()
        {
            // A partly read byte is discarded; at a byte boundary nothing is skipped.
            if (_bitsAvailable < BITS_IN_BYTE)
                Next();
        }

        /// <summary>
        /// Calculates the CRC at the current byte index of the given length
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public byte CalculateCrc(int count)
        {
            // Covers count bytes starting at the current byte, including any of its bits already
            // read; throws EndOfStreamException when fewer remain.
            if (_stream.Count < count) throw new System.IO.EndOfStreamException();
            byte[] vals = new byte[count];
            _stream.CopyTo(0, vals, 0, count);
            return _crc.Checksum(vals);
        }

        /// <summary>
        /// Returns the byte at the specified index without increasing read position
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public byte GetByte(int index)
        {
            // index counts from the current byte, since consumed bytes are removed from the list.
            return _stream[index];
        }

        /// <summary>
        /// Drops the specified number of bytes from the front of 
        /// the bitstream (overriding the read count!)
        /// </summary>
        /// <param name="count"></param>
        public void Drop(int count)
        {
            // Any partly read bits are discarded and reading resumes at the start of the new first
            // byte. RemoveRange throws when count exceeds the bytes left.
            _stream.RemoveRange(0, count);

            if (_stream.Count > 0)
            {
                _bitsAvailable = BITS_IN_BYTE;
                _current = _stream.First();
            }
            else
            {
                _bitsAvailable = 0;
                _current = 0;
            }
        }
    }
}
