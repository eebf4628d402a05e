/*
 * Holds a raw byte array. GetRaw and SetRaw read and replace the same reference that the raw
 * property exposes.
 */
namespace ProComm.HAL
{
    public class PacketRaw
    {
        public byte[] raw { get; set; }

        public PacketRaw(byte[] raw)
        {
            this.raw = raw;
        }

        public byte[] GetRaw()
        {
            return this.raw;
        }

        public void SetRaw(byte[] rawData)
        {
            this.raw = rawData;
        }
    }
}
