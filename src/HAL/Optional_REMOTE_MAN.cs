/*
 * Reads ten optional bytes at fixed offsets: a 4-byte destination ID, a 4-byte sender ID, then the
 * dBm and send-with-delay bytes. Shorter input throws, and extra bytes are ignored.
 */
using System;

namespace ProComm.HAL
{
    public struct Optional_REMOTE_MAN
    {
        public const byte SIZE = 10;
        public readonly byte[] DestinationId;
        public readonly byte[] SenderId;
        public readonly byte DBm;
        public readonly byte SendWithDelay;
        public Optional_REMOTE_MAN(byte[] optionalData)
        {
            DestinationId = new byte[4];
            Array.Copy(optionalData, 0, DestinationId, 0, DestinationId.Length);
            SenderId = new byte[4];
            Array.Copy(optionalData, 4, SenderId, 0, SenderId.Length);
            DBm = optionalData[8];
            SendWithDelay = optionalData[9];
        }
    }
}
