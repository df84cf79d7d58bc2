namespace Hyperion.Common.Core
{
    /// <summary>
    /// 16-bit CRC-CCITT (polynomial 0x1021), most significant bit first, no final XOR. The register
    /// starts at the given InitialCrcValue; for the ASCII text "123456789" the check values are
    /// 0x31C3 (Zeros), 0x29B1 (NonZero1) and 0xE5CC (NonZero2).
    /// </summary>
    public class Crc16
    {
        private const ushort POLYNOMIAL = 0x1021;

        private readonly ushort[] _table = new ushort[256];

        private readonly ushort _initialValue;

        public Crc16(InitialCrcValue initialValue)
        {
            _initialValue = (ushort)initialValue;

            // One table entry per value of the register's high byte.
            for (int i = 0; i < 256; i++)
            {
                int crc = i << 8;

                for (int bit = 0; bit < 8; bit++)
                {
                    crc = ((crc & 0x8000) != 0) ? ((crc << 1) ^ POLYNOMIAL) : (crc << 1);
                }

                _table[i] = (ushort)crc;
            }
        }

        /// <summary>
        /// CRC of all bytes of data; an empty array gives the initial value.
        /// </summary>
        public ushort ComputeChecksum(byte[] data)
        {
            ushort crc = _initialValue;

            foreach (byte b in data)
            {
                crc = (ushort)((crc << 8) ^ _table[(crc >> 8) ^ b]);
            }

            return crc;
        }
    }
}
