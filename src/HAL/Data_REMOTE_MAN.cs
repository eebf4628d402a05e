/*
 * Splits a payload into a 2-byte function number, a 2-byte manufacturer ID and the remaining bytes
 * as user data, copying each part into its own array.
 */
using System;

namespace ProComm.HAL
{
    public struct Data_REMOTE_MAN
    {
        public const byte MIN_SIZE = 4; //Function Number + Manufacturer ID
        public readonly byte[] FunctionNo;
        public readonly byte[] ManufacturerId;
        public readonly byte[] UserData;
        public Data_REMOTE_MAN(byte[] dataPayload)
        {
            FunctionNo = new byte[2];
            Array.Copy(dataPayload, 0, FunctionNo, 0, FunctionNo.Length);
            ManufacturerId = new byte[2];
            Array.Copy(dataPayload, 2, ManufacturerId, 0, ManufacturerId.Length);
            // A 4-byte payload yields empty UserData, and fewer bytes throw.
            UserData = new byte[dataPayload.Length - 4];
            Array.Copy(dataPayload, 4, UserData, 0, UserData.Length);
        }
    }
}
