/*
 * Builds command packets and writes them to a SerialPortCommunication. Each command joins a
 * command prefix, any code bytes, SenderStatusData and a 7-byte optional block, appends a checksum
 * of that array, and puts Header in front. Variants taking sourceId copy its first four bytes into
 * bytes 1 to 4 of the optional block, where OptionalData holds 0xFF. The async void methods return
 * to the caller at their delay, so the write happens later and its result never reaches the
 * caller.
 */
using System;
using ProComm.API;
using ProComm.HAL;
using System.Threading.Tasks;

namespace ProComm.Reman
{
    class Reman
    {
        /// <summary>
        /// Six fixed bytes in the order SerialPortCommunication.Read expects: sync code, four
        /// header bytes and header CRC; they are not recomputed per command.
        /// </summary>
        public static readonly byte[] Header = new byte[] { 0x55, 0x00, 0x0F, 0x07, 0x01, 0x2B };
        private static readonly byte[] UnlockData = new byte[] { 0xC5, 0x40, 0x02, 0x7F, 0xF0, 0x01 };
        private static readonly byte[] LockData = new byte[] { 0xC5, 0x40, 0x02, 0x7F, 0xF0, 0x02 };
        private static readonly byte[] SetCodeData = new byte[] { 0xC5, 0x40, 0x02, 0x7F, 0xF0, 0x03 };
        private static readonly byte[] QueryIdData = new byte[] { 0xC5, 0xC0, 0x01, 0xFF, 0xF0, 0x04, 0x00, 0x00, 0x00, 0x00 };
        private static readonly byte[] ProductIdData = new byte[] { 0xC5, 0x40, 0x00, 0x7F, 0xF2, 0x27, 0x00, 0x00, 0x00, 0x00 };
        private static readonly byte[] PingData = new byte[] { 0xC5, 0xC0, 0x00, 0x7F, 0xF0, 0x06, 0x00, 0x00, 0x00, 0x00 };
        private static readonly byte[] ActionData = new byte[] { 0xC5, 0x40, 0x00, 0x7F, 0xF0, 0x05, 0x00, 0x00, 0x00, 0x00 };
        public static readonly byte[] SenderStatusData = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x8F };
        private static readonly byte[] OptionalData = new byte[] { 0x03/*You can control up to 5 relays*/, 0xFF, 0xFF, 0xFF/*32'bit target whitelist*/, 0xFF, 0xFF, 0x00 };
        /// <summary>
        /// Sends the action command 100 ms after the call. sourceId needs at least four bytes, and
        /// only the first four are used.
        /// </summary>
        public static async void Action(byte[] sourceId, SerialPortCommunication serialPort)
        {
            byte[] optionalData = new byte[7];
            optionalData[0] = 3; //You can control upto 5 relays
            Array.Copy(sourceId, 0, optionalData, 1, 4); //You may enter specific Id
            optionalData[5] = 0xFF;
            optionalData[6] = 0x00;

            byte[] data = Common.ConcatArrays(ActionData, SenderStatusData, optionalData);

            // The checksum spans the data and optional bytes together, the same span the receive
            // parser checks against the data CRC.
            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            // 10 command bytes, 5 sender-status bytes and 7 optional bytes make 22, and with the
            // 6-byte Header and the checksum the packet is 29 bytes.
            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            await Task.Delay(100);

            serialPort.WriteDataBytes(packet);
        }
        /// <summary>
        /// Puts unlockCode right after the prefix and uses the default OptionalData block. It then
        /// starts GetProductId, which sends its request about 100 ms later while Unlock returns
        /// without waiting.
        /// </summary>
        public static void Unlock(byte[] unlockCode, SerialPortCommunication serialPort)
        {
            byte[] data = Common.ConcatArrays(UnlockData, unlockCode, SenderStatusData, OptionalData);

            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            serialPort.WriteDataBytes(packet);

            GetProductId(serialPort);
        }
        /// <summary>
        /// Like the two-argument Unlock, but sourceId goes into the optional block and the
        /// follow-up product ID request is addressed to sourceId too.
        /// </summary>
        public static void Unlock(byte[] unlockCode, byte[] sourceId, SerialPortCommunication serialPort)
        {
            byte[] optionalData = new byte[7];
            optionalData[0] = 3; //You can control upto 5 relays
            Array.Copy(sourceId, 0, optionalData, 1, 4); //You may enter specific Id
            optionalData[5] = 0xFF;
            optionalData[6] = 0x00;

            byte[] data = Common.ConcatArrays(UnlockData, unlockCode, SenderStatusData, optionalData);

            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            serialPort.WriteDataBytes(packet);

            GetProductId(sourceId, serialPort);
        }
        /// <summary>
        /// Builds the packet at once and writes it after time milliseconds. -1 waits forever, and
        /// other negative values make Task.Delay throw.
        /// </summary>
        public static async void Lock(byte[] unlockCode, byte[] sourceId, SerialPortCommunication serialPort, int time)
        {
            byte[] optionalData = new byte[7];
            optionalData[0] = 3; //You can control upto 5 relays
            Array.Copy(sourceId, 0, optionalData, 1, 4); //You may enter specific Id
            optionalData[5] = 0xFF;
            optionalData[6] = 0x00;

            byte[] data = Common.ConcatArrays(LockData, unlockCode, SenderStatusData, optionalData);

            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            await Task.Delay(time);

            serialPort.WriteDataBytes(packet);
        }
        /// <summary>
        /// Same shape and delay as Lock, with the set-code prefix ahead of unlockCode.
        /// </summary>
        public static async void SetCode(byte[] unlockCode, byte[] sourceId, SerialPortCommunication serialPort, int time)
        {
            byte[] optionalData = new byte[7];
            optionalData[0] = 3; //You can control upto 5 relays
            Array.Copy(sourceId, 0, optionalData, 1, 4); //You may enter specific Id
            optionalData[5] = 0xFF;
            optionalData[6] = 0x00;

            byte[] data = Common.ConcatArrays(SetCodeData, unlockCode, SenderStatusData, optionalData);

            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            await Task.Delay(time);

            serialPort.WriteDataBytes(packet);
        }
        /// <summary>
        /// Writes at once with no delay, and the result of the write is ignored.
        /// </summary>
        public static void Ping(byte[] sourceId, SerialPortCommunication serialPort)
        {
            byte[] optionalData = new byte[7];
            optionalData[0] = 3; //You can control upto 5 relays
            Array.Copy(sourceId, 0, optionalData, 1, 4); //You may enter specific Id
            optionalData[5] = 0xFF;
            optionalData[6] = 0x00;

            byte[] data = Common.ConcatArrays(PingData, SenderStatusData, optionalData);

            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            serialPort.WriteDataBytes(packet);
        }
        /// <summary>
        /// Sends the query-ID command with the default OptionalData block 100 ms after the call.
        /// </summary>
        private static async void GetQueryId(SerialPortCommunication serialPort)
        {
            byte[] data = Common.ConcatArrays(QueryIdData, SenderStatusData, OptionalData);

            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            await Task.Delay(100);

            serialPort.WriteDataBytes(packet);
        }
        /// <summary>
        /// Called by the two-argument Unlock, so its request follows the unlock packet by about 100
        /// ms.
        /// </summary>
        private static async void GetProductId(SerialPortCommunication serialPort)
        {
            byte[] data = Common.ConcatArrays(ProductIdData, SenderStatusData, OptionalData);

            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            await Task.Delay(100);

            serialPort.WriteDataBytes(packet);
        }
        /// <summary>
        /// Called by the three-argument Unlock; here the optional block carries sourceId.
        /// </summary>
        private static async void GetProductId(byte[] sourceId, SerialPortCommunication serialPort)
        {
            byte[] optionalData = new byte[7];
            optionalData[0] = 3; //You can control upto 5 relays
            Array.Copy(sourceId, 0, optionalData, 1, 4); //You may enter specific Id
            optionalData[5] = 0xFF;
            optionalData[6] = 0x00;

            byte[] data = Common.ConcatArrays(ProductIdData, SenderStatusData, optionalData);

            byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };

            byte[] packet = Common.ConcatArrays(Header, data, crcd);

            await Task.Delay(100);

            serialPort.WriteDataBytes(packet);
        }
    }
}
