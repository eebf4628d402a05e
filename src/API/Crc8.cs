namespace ProComm.API
{
    /// <summary>
    /// ESP3 checksum of a whole array.
    /// </summary>
    public class Crc8
    {
        public static byte ComputeChecksum(byte[] data)
        {
            return HAL.CRC8.proc_crc8(0, data, 0, data.Length);
        }
    }
}
