/*
 * Reads and writes fixed-size integers, floats and UTF-8 bytes over an in-memory buffer in the
 * byte order set by Endian, and computes checksums over a message held in it. Every typed read or
 * write moves Position forward, so fields must be read back in the order they were written. Both
 * checksum methods jump to just past the incoming message header, read a span, and then put
 * Position back, so they can be called mid-parse without disturbing the reader.
 */
using System;
using System.IO;
using System.Text;
using Hyperion.Common.Messaging;
namespace Hyperion.Common.Core.IO
{
  public class BinaryMessageStream : MemoryStream
  {
    public enum EndianId
    {
      Little = 0,
      Big = 1
    }

    /// <summary>
    /// Byte order for the short, int and float methods. It starts as the host's order and can be
    /// changed at any time, which affects only later calls.
    /// </summary>
    public EndianId Endian { get; set; }

    public BinaryMessageStream()
      : base()
    {
      Endian = BitConverter.IsLittleEndian ? EndianId.Little : EndianId.Big;
    }

    /// <summary>
    /// Does not check DataAvailable and ignores the count Read returns, so when fewer than length
    /// bytes remain the tail of the array stays zero.
    /// </summary>
    public byte[] ReadBytes(int length)
    {
      byte[] data = new byte[length];
      this.Read(data, 0, length);
      return data;
    }

    public Int16 ReadShort()
    {
      if (!DataAvailable(2))
        throw new System.IO.IOException("Not enough data in stream");
      byte[] rawBytes = new byte[2];
      this.Read(rawBytes, 0, 2);
      Int32 value = 0;
      // Example: bytes 0x12, 0x34 give 0x1234 when Big and 0x3412 when Little; the Int16 cast
      // turns results above 0x7FFF negative, so 0xFF, 0xFE read as Big gives -2.
      if (Endian == EndianId.Big)
      {
        value = rawBytes[0] << 8;
        value |= rawBytes[1];
      }
      else
      {
        value = rawBytes[0];
        value |= (rawBytes[1] << 8);
      }

      return (Int16)value;
    }

    public UInt16 ReadUnsignedShort()
    {
      if (!DataAvailable(2))
        throw new System.IO.IOException("Not enough data in stream");
      byte[] rawBytes = new byte[2];
      this.Read(rawBytes, 0, 2);
      Int32 value = 0;
      // Same assembly as ReadShort, but the UInt16 cast keeps the full 0 to 65535 range, so 0xFF,
      // 0xFE read as Big gives 65534.
      if (Endian == EndianId.Big)
      {
        value = rawBytes[0] << 8;
        value |= rawBytes[1];
      }
      else
      {
        value = rawBytes[0];
        value |= (rawBytes[1] << 8);
      }

      return (UInt16)value;
    }

    public void WriteShort(Int16 value)
    {
      // The short is widened to int before masking, so -2 (0xFFFFFFFE) still yields the bytes 0xFF
      // and 0xFE.
      if (Endian == EndianId.Big)
      {
        WriteByte((byte)((value & 0xFF00) >> 8));
        WriteByte((Byte)(value & 0xff));
      }
      else
      {
        WriteByte((Byte)(value & 0xFF));
        WriteByte((byte)((value & 0xFF00) >> 8));
      }
    }

    public void WriteUnsignedShort(UInt16 value)
    {
      if (Endian == EndianId.Big)
      {
        WriteByte((byte)((value & 0xFF00) >> 8));
        WriteByte((Byte)(value & 0xff));
      }
      else
      {
        WriteByte((Byte)(value & 0xFF));
        WriteByte((byte)((value & 0xFF00) >> 8));
      }
    }

    public Int32 ReadInt()
    {
      if (!DataAvailable(4))
        throw new System.IO.IOException("Not enough data in stream");
      byte[] bytes = new byte[4];
      this.Read(bytes, 0, 4);
      Int32 value = 0;

      // Big puts bytes[0] in the top byte, so a first byte of 0x80 or more gives a negative
      // result.
      if (Endian == EndianId.Big)
      {
        value = bytes[0] << 24;
        value |= (bytes[1] << 16);
        value |= (bytes[2] << 8);
        value |= bytes[3];
      }
      else
      {
        value = bytes[0];
        value |= (bytes[1] << 8);
        value |= (bytes[2] << 16);
        value |= (bytes[3] << 24);                
      }
      return value;
    }

    public void WriteUnsignedInt(UInt32 value)
    {
      if (Endian == EndianId.Big)
      {
        WriteByte((byte)((value & 0xFF000000) >> 24));
        WriteByte((byte)((value & 0x00FF0000) >> 16));
        WriteByte((byte)((value & 0x0000FF00) >> 8));
        WriteByte((byte)((value & 0x000000FF)));
      }
      else
      {
        WriteByte((byte)(value & 0x000000FF));
        WriteByte((byte)((value & 0x0000FF00) >> 8));
        WriteByte((byte)((value & 0x00FF0000) >> 16));
        WriteByte((byte)((value & 0xFF000000) >> 24));
      }
    }

    /// <summary>
    /// True when at least length bytes lie between Position and the end. A length of 0 is true
    /// whenever Position is within the stream.
    /// </summary>
    public bool DataAvailable(int length)
    {
      if (Position + length > Length)
        return false;
      return true;
    }

    /// <summary>
    /// Writes the raw UTF-8 bytes with no length prefix or terminator, so a reader must know the
    /// byte count, as ReadUTF requires.
    /// </summary>
    public void WriteUTF8String(String value)
    {
      byte[] content = System.Text.Encoding.UTF8.GetBytes(value);
      this.Write(content, 0, content.Length);
    }

    public void Rewind()
    {
      this.Position = 0;
    }

    public void WriteFloat(float value)
    {
      byte[] bytes = BitConverter.GetBytes(value);
      // BitConverter gives the host's byte order; the bytes are written in array order when Endian
      // is Little and reversed when Big.
      if (Endian == EndianId.Little)
      {
        for (int i = 0; i < bytes.Length; i++)
        {
          WriteByte(bytes[i]);
        }
      }
      else
      {
        for (int i = bytes.Length - 1; i >= 0; i--)
        {
          WriteByte(bytes[i]);
        }
      }
    }

    /// <summary>
    /// length counts bytes, not characters; a multi-byte character cut off at the end decodes as a
    /// replacement character.
    /// </summary>
    public string ReadUTF(int length)
    {
      byte[] bytes = new byte[length];
      Read(bytes, 0, length);
      return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Shared by all instances and used only by CalculateHeaderCrc.
    /// </summary>
    private static Crc8 _crc8 = new Crc8(CRC8_POLY.CRC8_CCITT);
    public byte CalculateHeaderCrc()
    {
      var position = this.Position;
      this.Position = IncomingMessageHeader.SIZE;
      // Covers the daily header and channel counts that follow the incoming message header, which
      // is the same span BinaryReport reads before the stored header CRC byte.
      int dataLength = BinaryMessageDailyHeader.SIZE + BinaryMessageChannelCount.SIZE;
      byte[] data = ReadBytes(dataLength);
      byte crc = _crc8.Checksum(data);
      this.Position = position;
      return crc;
    }

    private static Crc16 _crc16 = new Crc16(InitialCrcValue.Zeros);
    public UInt16 CalculateCrc()
    {
      var position = this.Position;
      this.Position = IncomingMessageHeader.SIZE;
      // Everything after the incoming header except the final two bytes; for example, a 100-byte
      // stream with a 10-byte header hashes 88 bytes.
      int dataLength = ((int)this.Length - 2) - ((int)this.Position);
      byte[] data = ReadBytes(dataLength);
      UInt16 crc = _crc16.ComputeChecksum(data);
      this.Position = position;
      return crc;
    }

    public override string ToString()
    {
      // Renders the whole buffer whatever Position is, since ToArray ignores Position.
      return Conversion.BinaryDataToAscii(ToArray());
    }
  }
}
