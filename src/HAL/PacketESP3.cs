using System;
using System.Collections.Generic;

namespace ProComm.HAL
{
    /// <summary>
    /// Builds one serial frame as 0x55 sync, a 4-byte header, a header checksum, data, optional
    /// data and a data checksum.
    /// </summary>
    public class PacketESP3
    {

        public byte[] Data { get; set; }        // The data network user
        public byte[] OptionalData { get; set; }        // Optional information Data
        public byte[] Header { get; set; }      // Header of frame ESP3
        public byte Type { get; set; }          // Contains the protocol to which the frame belongs and the type of frame or message.


        public PacketESP3()
        {
            //Default packet ESP3, used for Response
            Type = 0;

            Header = new byte[6];
            OptionalData = new byte[0];
            Data = new byte[1];
        }

        public byte[] GetRaw()
        {
            int Datalen = Data.Length;
            int Optlen = 0;
            if (this.OptionalData != null)
            {
                Optlen = this.OptionalData.Length;
            }

            // Six bytes before the data (sync, header, header checksum) and one checksum after; 1
            // data byte with no optional data gives an 8-byte frame.
            var ret = new byte[6 + Datalen + Optlen + 1];
            ret[0] = 0x55;
            ret[1] = (byte)((Datalen >> 8) & 0xFF);
            ret[2] = (byte)(Datalen & 0xFF);
            // Optional length has one byte, so optional data longer than 255 bytes is truncated in
            // the header.
            ret[3] = (byte)Optlen;
            ret[4] = Type;
            //CRC8H 
            ret[5] = CRC8.proc_crc8(0, ret, 1, 4);

            //Append Data
            Data.CopyTo(ret, 6);

            //Append Option Data
            if (OptionalData != null)
            {
                // Data is copied first, so optional data starts right after it at 6 + Datalen.
                OptionalData.CopyTo(ret, 6 + Datalen);
            }

            //CRC8D over data and optional data
            ret[ret.Length - 1] = CRC8.proc_crc8(0, ret, 6, Datalen + Optlen);

            return ret;
        }

    }//End class PacketESP3
}//End NS
