/*
 * Parses one complete frame, already held in a byte array, into this instance's properties in
 * place. PacketAnalyse takes the sync byte, the big-endian data length, the optional length, the
 * type and the header CRC from the first six bytes. It copies the data from offset 6 and the
 * optional data right after it, and takes the last byte as the data CRC. Both CRCs are only stored
 * and never checked here.
 */
using System;

namespace ProComm.HAL
{
    class Packet
    {
        public const byte SYNC_BYTE = 0x55;
        public const byte MAX_VLD_USER_DATA_SIZE = 14;
        public const byte MAX_ADT_USER_DATA_SIZE = 9;
        /// <summary>
        /// Sync byte, four header bytes, header CRC and data CRC, with no data.
        /// </summary>
        public const byte MIN_PACKET_LENGTH = 7;

        public byte SyncByte { get; set; }
        public ushort DataLength { get; set; }
        public byte OptionalLength { get; set; }
        public PacketType PacketType { get; set; }
        public byte CRC8H { get; set; }
        public byte[] DataPayload { get; set; }
        public byte[] OptionalData { get; set; }
        public byte CRC8D { get; set; }

        public Packet()
        {
            SyncByte = SYNC_BYTE;
            DataLength = 0;
            OptionalLength = 0;
            PacketType = PacketType.IGNORE;
            CRC8H = 0;
            DataPayload = null;
            OptionalData = null;
            CRC8D = 0;
        }

        public PacketReturn PacketAnalyse(byte[] packet)
        {
            try
            {
                if (packet.Length < MIN_PACKET_LENGTH)
                    return PacketReturn.LengthError;

                SyncByte = packet[0];
                if (SyncByte != SYNC_BYTE)
                    return PacketReturn.LengthError;

                // The high byte comes first, so bytes 0x01 0x02 give 258.
                DataLength = Convert.ToUInt16((packet[1] << 8) | packet[2]);
                OptionalLength = packet[3];
                PacketType = (PacketType)packet[4];
                CRC8H = packet[5];

                if (DataLength > 0)
                {
                    DataPayload = new byte[DataLength];
                    Array.Copy(packet, 6, DataPayload, 0, DataPayload.Length);
                }
                else
                {
                    DataPayload = null;
                }

                if (OptionalLength > 0)
                {
                    OptionalData = new byte[OptionalLength];
                    // With DataLength 10 the optional data starts at offset 16; a copy that runs
                    // past the array end throws, and the exception is rethrown.
                    Array.Copy(packet, 6 + DataLength, OptionalData, 0, OptionalData.Length);
                }
                else
                {
                    OptionalData = null;
                }
                CRC8D = packet[packet.Length - 1];

                return PacketReturn.Ok;
            }
            catch(Exception e)
            {
                throw e;
            }
        }
    }
}
