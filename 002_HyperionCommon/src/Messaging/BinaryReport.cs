/*
 * Parses a daily binary report from a device. It checks the whole-message CRC, then reads the
 * daily header, channel counts, header CRC and channel descriptions, then one block of bit-packed
 * samples per hour of the day, and finally the footer. Process walks the shared stream strictly in
 * that order and relies on each step leaving Position at the start of the next section. Failures
 * are added to Errors and stop parsing, except an exception from the whole-message CRC check and a
 * footer failure. An hourly block with a bad CRC is replaced by InvalidCrc readings and reported
 * through OnWarning.
 */
using System;
using System.Linq;
using Hyperion.Common.Core;
using Hyperion.Common.Core.IO;
using Hyperion.Common.Extensions;
namespace Hyperion.Common.Messaging
{
  public class BinaryReport : IncomingBinaryCommand
  {
    public BinaryMessageDailyHeader DailyHeader { get;protected set; }
    public byte HeaderCrc { get;protected set; }
    public BinaryMessageDeviceChannels DeviceChannels { get;protected set; }
    public BinaryMessageFooter Footer { get;protected set; }

    public BinaryReport(IncomingMessageHeader header, BinaryMessageStream stream) : base(header, stream) 
    {
      // Stays 0 until Process reaches the header CRC byte.
      HeaderCrc = 0;
    }

    public override String ContentToString()
    {
      return Conversion.BinaryDataToAscii(_stream);
    }

    public override void Process()
    {
      try
      {
        // A mismatch stops processing, but an exception while computing the CRC is only recorded
        // and parsing goes on.
        if (!ValidateCrc())
        {
          Errors.Add("Message CRC does not match; message is corrupt");
          return;
        }
      }
      catch (Exception x)
      {
        Errors.Add("Failed to read/calculate message's CRC", x);
      }

      // ProcessDailyHeader sets Position itself, so wherever the CRC check left the stream does
      // not matter.
      if (ProcessDailyHeader() == false)
        return;

      BinaryMessageChannelCount channelCount;
      // Read channel counts
      try
      {
        // Read straight after the daily header; the counts are passed on to size the channel
        // descriptions.
        channelCount = Memory.MemCopy<BinaryMessageChannelCount>(_stream);
      }
      catch (Exception x)
      {
        Errors.Add("Failed to read channel counts from message", x);
        return;
      }

      // Stream.ReadByte returns -1 at the end of the data, which this cast turns into 0xFF.
      HeaderCrc = (byte)_stream.ReadByte();

      // Check header's CRC
      try
      {
        // CalculateHeaderCrc restores Position, so reading continues at the channel descriptions.
        if (HeaderCrc != _stream.CalculateHeaderCrc())
        {
          Errors.Add("Message Header CRC does not match; message is corrupt");
          return;
        }
      }
      catch (Exception x)
      {
        Errors.Add("Failed to read header CRC", x);
        return;
      }

      // Read Device Channel Data
      DeviceChannels = new BinaryMessageDeviceChannels();
      try
      {
        DeviceChannels.Read(_stream, channelCount);
      }
      catch (Exception x)
      {
        Errors.Add("Failed to read channel information.", x);
        return;
      }

      // Bytes left before the footer; for example, Length 500, Position 120 and a 6-byte footer
      // leave 374. Any excess over the required length is still passed to the bit reader.
      Int32 availableDataLength = (Int32)(_stream.Length - _stream.Position - BinaryMessageFooter.SIZE);
      Int32 requiredDataLength = DeviceChannels.CalculateRequiredDataLength(DailyHeader.LogRate);
      if (availableDataLength < requiredDataLength)
      {
        String error = String.Format("Message does not contain enough data. Required={0}, Available={1}",
                                      requiredDataLength,
                                      availableDataLength
                                    );
        Errors.Add(error);
        return;
      }

      // OK, ready to read data section
      try
      {
        // Consumes every byte up to the footer from _stream, which leaves Position at the footer.
        ReadData(new BitStreamReader(_stream.ReadBytes(availableDataLength)));
      }
      catch (Exception x)
      {
        Errors.Add("Failed to read message's data", x);
        return;
      }

      try 
      {
        // A footer failure is recorded, but the readings already parsed stay in DeviceChannels.
        Footer = BinaryMessageFooter.Read(_stream);
      }
      catch (Exception x)
      {
        Errors.Add("Failed to read message footer", x);
      }
    }

    /// <summary>
    /// Each hourly block holds samplesPerHour samples for all channels, then bit padding, then a
    /// trailing CRC byte, and must be hourLength bytes long for the CRC position to line up.
    /// </summary>
    private void ReadData(BitStreamReader reader)
    {
      DateTime dt = DailyHeader.Timestamp;
      Int32 hourLength = DeviceChannels.CalculateHourlyDataSize(DailyHeader.LogRate);
      // Integer division: LogRate 60 gives 60 samples per hour, while a rate that does not divide
      // SECONDS_IN_HOUR, such as 7, gives 514 samples covering 3598 seconds.
      Int32 samplesPerHour = (Constants.SECONDS_IN_HOUR / DailyHeader.LogRate);

      // Process daily report, 24 messages per report
      for (int hour = 0; hour < Constants.HOURS_IN_DAY; hour++)
      {
        // Validate CRC
        byte calculatedCrc = reader.CalculateCrc(hourLength - 1);
        byte storedCrc = reader.GetByte(hourLength-1);
        if (calculatedCrc != storedCrc)
        {
          // The whole block is skipped, and each channel gets samplesPerHour placeholder readings
          // so that its timeline has no gap.
          reader.Drop(hourLength);
          DateTime hourStart = dt;
          // Add an empty reading for each channel for number of readings for an hour
          foreach (BinaryMessageChannel channel in DeviceChannels.Channels)
          {
            // dt is reset for each channel so that every channel's placeholders share the same
            // timestamps.
            dt = hourStart;
            for (int n = 0; n < samplesPerHour; n++)
            {
              channel.Readings.Add(new BinaryMessageReading
                                    {
                                      Timestamp = dt,
                                      Min = 0.0f,
                                      Max = 0.0f,
                                      Avg = 0.0f,
                                      Status = ReadingStatusCode.InvalidCrc
                                    }
                                  );
              dt += TimeSpan.FromSeconds(DailyHeader.LogRate);
            }
          }
          // Leaves dt where a valid hour would have left it, whatever the channel count, including
          // zero channels.
          dt = hourStart + TimeSpan.FromSeconds((double)samplesPerHour * DailyHeader.LogRate);
          // The warning shows the report's timestamp and the hour index, not the start time of the
          // hour itself.
          OnWarning(String.Format("Hourly data CRC is invalid. DeviceId={0}, ReportTime={1}, Hour={2:00}", Header.DeviceId, TextFormatting.FormatTimestamp(DailyHeader.Timestamp, TextFormatting.DATETIME_FORMAT_YYYYMMDD_HHMM), hour));
          continue;
        }

        // 3600 sec / log rate (number of samples per hour)
        for (int sample = 0; sample < samplesPerHour; sample++)
        {
          // Within a sample, channels are read in DeviceChannels order, so the bit layout
          // interleaves the channels sample by sample.
          for (int channel = 0; channel < DeviceChannels.Count; channel++)
          {
            BinaryMessageReading reading = ReadChannelData(reader, DeviceChannels[channel]);
            // A null reading means no sensor; it is skipped, but its bits were already consumed
            // and time still advances.
            if (reading != null)
            {
              reading.Timestamp = dt;
              DeviceChannels[channel].Readings.Add(reading);
            }
          }
          dt += TimeSpan.FromSeconds(DailyHeader.LogRate);
        }
        // Realigns to a byte boundary after the packed samples, then drops the CRC byte checked
        // above.
        reader.SkipPadding();
        reader.Drop(1);
      }
    }

    /// <summary>
    /// The bits read depend on the channel type. Analogue and I2C channels read optional min and
    /// max, then avg and alarm bits; digital inputs read the same fields at their own width without
    /// the zero offset; digital outputs read no alarm bits. Any other type reads nothing and
    /// returns a reading with no fields set here.
    /// </summary>
    private BinaryMessageReading ReadChannelData( BitStreamReader reader, BinaryMessageChannel channel)
    {
      BinaryMessageReading readingData = new BinaryMessageReading();
      Int16 min = 0;
      Int16 max = 0;
      Int16 avg = 0;
      byte alarm = 0;
      
      switch (channel.Type)
      {
        case ChannelType.I2C:
        case ChannelType.AnalogueInput:
        case ChannelType.AnaloguePressure:
          // Read data
          if (channel.MinMaxEnabled)
          {
            // Raw 12-bit counts are shifted down by ZERO_OFFSET to make them signed before the
            // range check.
            min = (Int16)(reader.Read(BinaryMessageChannel.BITS_PER_READING_12) - BinaryMessageReading.ZERO_OFFSET);
            max = (Int16)(reader.Read(BinaryMessageChannel.BITS_PER_READING_12) - BinaryMessageReading.ZERO_OFFSET);
          }
          avg = (Int16)(reader.Read(BinaryMessageChannel.BITS_PER_READING_12) - BinaryMessageReading.ZERO_OFFSET);
          alarm = (byte)reader.Read(BinaryMessageChannel.ALARM_BITS_PER_READING);

          // Example: avg 1500 with CountScaler 100 gives 15.0. Outside ±2000 the value is a status
          // code, not a measurement.
          if ((avg >= -2000) && (avg <= 2000))
          {

            readingData.Min = (float)min / channel.CountScaler;
            readingData.Max = (float)max / channel.CountScaler;
            readingData.Avg = (float)avg / channel.CountScaler;

            readingData.Status = GetAlarmStatus(alarm);
          }
          else
          {
            switch (avg)
            {
              // Codes are matched after the offset subtraction; any other out-of-range value
              // becomes Invalid with zeroed values.
              case -2002:
                readingData.Status = ReadingStatusCode.InvalidSensorUnder;
                break;
              case 2002:
                  readingData.Status = ReadingStatusCode.InvalidSensorOver;
                break;
              case 2047:
                // No such sensor
                return null;
              default:
                readingData.Status = ReadingStatusCode.Invalid;
                break;
            }
            readingData.Min = readingData.Max = readingData.Avg = 0;
          }
          break;
        case ChannelType.DigitalInput:
          // Read data
          if (channel.MinMaxEnabled)
          {
            min = (Int16)reader.Read(BinaryMessageChannel.DIGITAL_INPUT_BITS_PER_READING);
            max = (Int16)reader.Read(BinaryMessageChannel.DIGITAL_INPUT_BITS_PER_READING);
          }
          avg = (Int16)reader.Read(BinaryMessageChannel.DIGITAL_INPUT_BITS_PER_READING);
          alarm = (byte)reader.Read(BinaryMessageChannel.ALARM_BITS_PER_READING);

          readingData.Status = GetAlarmStatus(alarm);
          readingData.Min = (float)min / channel.CountScaler;
          readingData.Max = (float)max / channel.CountScaler;
          readingData.Avg = (float)avg / channel.CountScaler;
          break;
        case ChannelType.DigitalOutput:
          // Read data
          if (channel.MinMaxEnabled)
          {
            min = (Int16)reader.Read(BinaryMessageChannel.DIGITAL_OUTPUT_BITS_PER_READING);
            max = (Int16)reader.Read(BinaryMessageChannel.DIGITAL_OUTPUT_BITS_PER_READING);
          }
          // No alarm bits follow, so Status stays at the reading's default.
          avg = (Int16)reader.Read(BinaryMessageChannel.DIGITAL_OUTPUT_BITS_PER_READING);

          readingData.Min = (float)min / channel.CountScaler;
          readingData.Max = (float)max / channel.CountScaler;
          readingData.Avg = (float)avg / channel.CountScaler;
          break;
      }

      return readingData;
    }

    private ReadingStatusCode GetAlarmStatus(byte alarm)
    {
      // Only 1 and 2 produce an alarm status; 0 and every other value read as Valid.
      switch (alarm)
      {
        case 0:
          return ReadingStatusCode.Valid;
        case 1:
          return ReadingStatusCode.ValidAlarmLow;
        case 2:
          return ReadingStatusCode.ValidAlarmHigh;
        default:
          return ReadingStatusCode.Valid;
      }
    }


    private bool ProcessDailyHeader()
    {
      // Positions the stream directly after the incoming message header, regardless of where
      // earlier steps left it.
      _stream.Position = IncomingMessageHeader.SIZE;
      // Read daily header to process device channel data
      try
      {
        DailyHeader = Memory.MemCopy<BinaryMessageDailyHeader>(_stream);
      }
      catch (Exception x)
      {
        Errors.Add("Failed to read daily header from incoming message", x);
        return false;
      }
      // Zero is rejected because ReadData divides SECONDS_IN_HOUR by the log rate and steps
      // timestamps by it.
      if (DailyHeader.LogRate == 0)
      {
        Errors.Add(String.Format("Invalid Log Rate={0}", DailyHeader.LogRate));
        return false;
      }

      if (!DailyHeader.IsTimestampValid())
      {
        Errors.Add(String.Format("Invalid Timestamp={0}", DailyHeader.Timestamp.Format(false)));
        return false;
      }

      return true;
    }


  }
}
