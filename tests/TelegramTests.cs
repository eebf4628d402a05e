/*
 * Checks that Telegram.Analyse reads frames built with PacketESP3 into its type, IDs and data. It
 * also checks that two CRC8 implementations give the same checksum for fixed header bytes.
 */
using ProComm.API;
using ProComm.HAL;
using Xunit;

namespace ProComm.Tests
{
    public class TelegramTests
    {
        /// <summary>
        /// Builds an ESP3 frame the way the gateway sends it.
        /// </summary>
        internal static byte[] Frame(byte type, byte[] data, byte[] optional)
        {
            // Going through PacketESP3.GetRaw gives each frame its header and checksums, so
            // Analyse gets a complete frame.
            var packet = new PacketESP3 { Type = type, Data = data, OptionalData = optional };
            return packet.GetRaw();
        }

        [Fact]
        public void ProductIdResponseGivesSenderAndProductId()
        {
            byte[] data = { 0x08, 0x27, 0x07, 0xFF, 0x07, 0xFF, 0x00, 0x00, 0x00, 0x01 };
            byte[] optional = { 0x01, 0xA0, 0xB0, 0xC0, 0x01, 0xA0, 0x00, 0x01, 0x3C, 0x00 };
            var telegram = new Telegram();

            Assert.True(telegram.Analyse(Frame(7, data, optional)));
            Assert.Equal(Data_Type.GET_PRODUCT_ID_RESPONSE, telegram.DataType);
            // The sender ID comes from optional bytes 4 to 7 and the destination ID from optional
            // bytes 0 to 3. Data holds data bytes 4 to 9.
            Assert.Equal(new byte[] { 0x01, 0xA0, 0x00, 0x01 }, telegram.DeviceId);
            Assert.Equal(new byte[] { 0x01, 0xA0, 0xB0, 0xC0 }, telegram.DestinationId);
            Assert.Equal(new byte[] { 0x07, 0xFF, 0x00, 0x00, 0x00, 0x01 }, telegram.Data);
        }

        [Fact]
        public void BaseIdResponseKeepsReturnCodeAndBaseId()
        {
            var telegram = new Telegram();

            Assert.True(telegram.Analyse(Frame(2, new byte[] { 0x00, 0xFF, 0xA0, 0x00, 0x00 }, new byte[] { 0x09 })));
            Assert.Equal(Data_Type.GET_BASE_ID_RESPONSE, telegram.DataType);
            Assert.Equal(Common.DFLT_BASE_ID, telegram.Data);
        }

        [Theory]
        [InlineData(new byte[] { 0x00, 0x0F, 0x07, 0x01 }, 0x2B)]
        [InlineData(new byte[] { 0x00, 0x09, 0x0A, 0x07 }, 0xAD)]
        [InlineData(new byte[] { 0x00, 0x01, 0x00, 0x05 }, 0x70)]
        [InlineData(new byte[] { 0x08 }, 0x38)]
        public void Crc8OfEsp3Headers(byte[] bytes, int crc)
        {
            // Crc8.ComputeChecksum and CRC8.proc_crc8, started at 0 over the whole array, must
            // agree. For example, the single byte 0x08 gives 0x38 in both.
            Assert.Equal((byte)crc, Crc8.ComputeChecksum(bytes));
            Assert.Equal((byte)crc, CRC8.proc_crc8(0, bytes, 0, bytes.Length));
        }
    }
}
