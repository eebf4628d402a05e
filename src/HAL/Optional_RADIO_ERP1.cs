/*
 * Reads seven optional bytes at fixed offsets: sub-telegram number, 4-byte destination ID, dBm and
 * security level. Bytes past index 6 are ignored, and fewer than seven throw.
 */
using System;

namespace ProComm.HAL
{
    public struct Optional_RADIO_ERP1
    {
        public const byte SIZE = 7;
        public readonly byte SubTelNum;
        public readonly byte[] DestinationId;
        public readonly byte DBm;
        public readonly byte SecurityLevel;
        public Optional_RADIO_ERP1(byte[] optionalData)
        {
            SubTelNum = optionalData[0];
            DestinationId = new byte[4];
            Array.Copy(optionalData, 1, DestinationId, 0, DestinationId.Length);
            DBm = optionalData[5];
            SecurityLevel = optionalData[6];
        }
    }
}
