namespace Hyperion.Common.Core
{
    /// <summary>
    /// 8-bit CRC, most significant bit first, with the register starting at 0 and no final XOR.
    /// The generator polynomial is one of CRC8_POLY; with CRC8_CCITT the check value of the ASCII
    /// text "123456789" is 0xF4.
    /// </summary>
    public class Crc8
    {
        private readonly byte[] _table = new byte[256];

        public Crc8(CRC8_POLY poly)
        {
            // One table entry per byte value: the CRC of that byte alone.
            for (int i = 0; i < 256; i++)
            {
                int crc = i;

                for (int bit = 0; bit < 8; bit++)
                {
                    crc = ((crc & 0x80) != 0) ? ((crc << 1) ^ (int)poly) : (crc << 1);
                }

                _table[i] = (byte)crc;
            }
        }

        /// <summary>
        /// CRC of all bytes of data; an empty array gives 0.
        /// </summary>
        public byte Checksum(byte[] data)
        {
            byte crc = 0;

            foreach (byte b in data)
            {
                crc = _table[crc ^ b];
            }

            return crc;
        }
    }
}
