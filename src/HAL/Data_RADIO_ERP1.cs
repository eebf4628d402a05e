/*
 * Splits a radio payload: the first byte is the choice, the last byte is the status, the four
 * bytes before it are the sender ID, and everything in between becomes user data.
 */
using System;

namespace ProComm.HAL
{
    public struct Data_RADIO_ERP1
    {
        public const byte MIN_SIZE = 6; //Choice + Sender ID + Status
        public readonly byte Choice;
        public readonly byte[] UserData;
        public readonly byte[] SenderId;
        public readonly byte Status;
        public Data_RADIO_ERP1(byte[] dataPayload)
        {
            Choice = dataPayload[0];
            Status = dataPayload[dataPayload.Length - 1];
            SenderId = new byte[4];
            Array.Copy(dataPayload, dataPayload.Length - 5, SenderId, 0, SenderId.Length);
            // A payload of exactly MIN_SIZE gives empty UserData, and a shorter one makes this
            // length negative and throws.
            UserData = new byte[dataPayload.Length - 6];
            Array.Copy(dataPayload, 1, UserData, 0, UserData.Length);
        }
    }
}
