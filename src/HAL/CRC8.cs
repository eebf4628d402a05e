namespace ProComm.HAL
{
    /// <summary>
    /// ESP3 CRC8: polynomial 0x07, start value 0, no final XOR. 00 0F 07 01 gives 0x2B.
    /// </summary>
    public class CRC8
    {
        public static byte proc_crc8(byte crc, byte data)
        {
            crc ^= data;
            for (int bit = 0; bit < 8; bit++)
                crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
            return crc;
        }

        public static byte proc_crc8(byte crc, byte[] data, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
                crc = proc_crc8(crc, data[i]);
            return crc;
        }
    }
}
