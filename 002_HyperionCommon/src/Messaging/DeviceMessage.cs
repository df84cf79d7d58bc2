/*
 * Fixed-layout structures for decoding a device's binary message: a daily header, a footer at the
 * very end, and a class for one decoded reading. Both structs use sequential layout with Pack = 1,
 * so their fields map byte for byte onto the message with no padding, and SIZE is their exact byte
 * length from Marshal.SizeOf. Field order therefore decides the binary layout. Timestamps are
 * stored as unsigned 32-bit Unix seconds and exposed as DateTime through FromUnixTimestamp. The
 * footer is found by seeking to Length - SIZE.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Hyperion.Common.Core;
using Hyperion.Common.Core.IO;
using Hyperion.Common.Extensions;

namespace Hyperion.Common.Messaging
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BinaryMessageDailyHeader
    {
        public const int DAILY_START_MARKER_LENGTH = 4;
        /// <summary>
        /// The header is 24 bytes: 4 marker bytes, then 2+2+4+2+2 bytes of integers, then two
        /// 4-byte floats.
        /// </summary>
        public static readonly int SIZE = Marshal.SizeOf(typeof (BinaryMessageDailyHeader));

        /// <summary>
        /// IsLogRateValid accepts 1 through 3600 inclusive.
        /// </summary>
        public const int MAX_LOG_RATE = 3600;
        public const int MIN_LOG_RATE = 1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DAILY_START_MARKER_LENGTH)]public byte[] DailyStartMarkerBytes;

        public ushort Schema;
        public ushort RecordSize;

        private uint _timestamp;

        public ushort SampleRate;
        public ushort LogRate;
        public float Latitude;
        public float Longitude;

        public string DailyStartMarker
        {
            // The four marker bytes are decoded as UTF-8.
            get { return Encoding.UTF8.GetString(DailyStartMarkerBytes); }
        }

        public DateTime Timestamp
        {
            get { return ((long) _timestamp).FromUnixTimestamp(); }
        }

        /// <summary>
        /// A stored timestamp of 0 counts as not set.
        /// </summary>
        public bool IsTimestampValid()
        {
            return _timestamp != 0;
        }

        public bool IsLogRateValid()
        {
            return LogRate >= MIN_LOG_RATE && LogRate <= MAX_LOG_RATE;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BinaryMessageFooter
    {
        /// <summary>
        /// The footer is 46 bytes; Crc occupies the last two.
        /// </summary>
        public static readonly int SIZE = Marshal.SizeOf(typeof (BinaryMessageFooter));

        public ushort ExternalSupply;
        public uint ModemOnTime;
        public ushort ModemStarts;
        public ushort SmsSent;
        public ushort SmsReceived;
        public uint SensorLogs;
        public uint GprsConnectionAttempts;
        public uint GprsBytesTx;
        public uint GprsBytesRx;
        public uint FlashWrites;
        public ushort DeviceResets;

        private uint _batteryInstallationTimestamp;
        public uint GpsOnTime;
        public sbyte AvgBatteryTemperature;
        public byte AvgSignalStrength;

        public ushort Crc;

        public DateTime BatteryInstallationTimestamp
        {
            get { return ((long) _batteryInstallationTimestamp).FromUnixTimestamp(); }
        }

        public static BinaryMessageFooter Read(BinaryMessageStream stream)
        {
            // Example: for a 500-byte stream the position becomes 454, and the struct is read from
            // there via Memory.MemCopy.
            stream.Position = stream.Length - SIZE;
            return Memory.MemCopy<BinaryMessageFooter>(stream);
        }

        public bool Valid
        {
            // True if any listed field differs from its all-ones value (0xFFFF, 0xFFFFFFFF, 0xFF,
            // or -1 for the signed byte). Crc is not checked, so a footer is invalid only when
            // every listed field is all ones.
            get
            {
                // there may be a better way of detecting if the structure is valid?
                return ExternalSupply != 0xFFFF
                    || ModemOnTime != 0xFFFFFFFF
                    || ModemStarts != 0xFFFF
                    || SmsSent != 0xFFFF
                    || SmsReceived != 0xFFFF
                    || AvgBatteryTemperature != -1
                    || SensorLogs != 0xFFFFFFFF
                    || AvgSignalStrength != 0xFF
                    || GprsConnectionAttempts != 0xFFFFFFFF
                    || GprsBytesTx != 0xFFFFFFFF
                    || GprsBytesRx != 0xFFFFFFFF
                    || FlashWrites != 0xFFFFFFFF
                    || DeviceResets != 0xFFFF
                    || _batteryInstallationTimestamp != 0xFFFFFFFF
                    || GpsOnTime != 0xFFFFFFFF;
            }
        }
    }

    public class BinaryMessageReading
    {
        public const int ZERO_OFFSET = 2048;

        public DateTime Timestamp { get; set; }
        public float Min { get; set; }
        public float Max { get; set; }
        public float Avg { get; set; }
        public ReadingStatusCode Status { get; set; }

        public BinaryMessageReading()
        {
            // The default timestamp is the Unix epoch, not DateTime.MinValue.
            Timestamp = new DateTime(1970, 1, 1, 0, 0, 0);
            Min = 0.0f;
            Max = 0.0f;
            Avg = 0.0f;
            Status = ReadingStatusCode.Unknown;
        }

        public override string ToString()
        {
            // The timestamp is padded to 20 characters and values are shown with two decimals,
            // e.g. "Min=1.50".
            return string.Format("{0,-20}   Min={1:F2}   Max={2:F2}   Avg={3:F2}   Status={4}", Timestamp.ToString("yyyy-MM-dd HH:mm"), Min, Max, Avg, Status);
        }
    }
}
