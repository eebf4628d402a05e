/*
 * Checks the program's ESP3 handling without a window: Telegram.Analyse on built frames,
 * Packet.PacketAnalyse and LinkTable_Struct on raw bytes, and SerialPortCommunication over a
 * pseudo-terminal. Frames are built with TelegramTests.Frame and the Hex helper. For the senders,
 * Pty opens a raw terminal pair and gives the port the slave's path. Frames reads what the code
 * writes from the master side, checks the sync byte and both CRCs with the program's Crc8, and
 * times each frame against the Senders table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using ProComm.API;
using ProComm.HAL;
using ProComm.Reman;
using Xunit;

namespace ProComm.Tests
{
    /// <summary>
    /// The ESP3 and Remote Management rules the jobs rest on: what the program accepts from the
    /// gateway, how it reads the serial stream, and the frames it sends.
    /// </summary>
    public class ProtocolTests
    {
        private static readonly byte[] Device = Hex("01A00001");
        private static readonly byte[] Code = Hex("12345678");

        /// <summary>
        /// Spaces are dropped and each pair of characters is read as a hex byte, so "01 A0" gives
        /// 01 and A0; a trailing odd character is ignored by the integer division.
        /// </summary>
        internal static byte[] Hex(string text)
        {
            text = text.Replace(" ", "");
            return Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(2 * i, 2), 16)).ToArray();
        }

        private static string Text(IEnumerable<byte> bytes)
        {
            // Formats bytes back as spaced upper-case hex, the form the Senders table is written
            // in.
            return string.Join(" ", bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// A radio telegram from device 01A00001 as the gateway hands it on: RORG and user data,
        /// sender, status, then sub-telegrams, broadcast destination, dBm, security.
        /// </summary>
        private static byte[] Radio(string user, string optional = "01 FF FF FF FF 2D 00")
        {
            // Packet type 1 with the user data, sender 01A00001 and status 00 as data. The
            // optional part can be overridden for the malformed cases.
            return TelegramTests.Frame(1, Hex(user + "01A00001 00"), Hex(optional));
        }

        [Theory]
        [InlineData("A5 E0 47 FF 80", Data_Type.LEARN_4BS, "A5-38-08")]
        [InlineData("A5 08 2F FF 80", Data_Type.LEARN_4BS, "A5-02-05")]
        [InlineData("A5 41 1F FF 80", Data_Type.LEARN_4BS, "A5-10-23")]
        [InlineData("A5 00 00 00 08", Data_Type.NOT_DEFINED, null)]
        [InlineData("D4 A0 FF FF 07 12 01 D2", Data_Type.DATA_UTE, "D2-01-12")]
        [InlineData("D0 09", Data_Type.RemanSignal, null)]
        public void RadioTelegramGivesItsKindSenderAndTeachInEep(string user, Data_Type type, string eep)
        {
            var telegram = new Telegram();

            // Data must hold the user data without its first byte, the RORG.
            Assert.True(telegram.Analyse(Radio(user)));
            Assert.Equal(type, telegram.DataType);
            Assert.Equal(Device, telegram.DeviceId);
            Assert.Equal(Hex(user).Skip(1), telegram.Data);
            if (type == Data_Type.LEARN_4BS)
            {
                Assert.Equal(eep, $"{telegram.Learn4BS.Rorg:X2}-{telegram.Learn4BS.Func:X2}-{telegram.Learn4BS.Type:X2}");
                Assert.Equal(0x7FF, telegram.Learn4BS.ManufacturerID);
            }
            if (type == Data_Type.DATA_UTE)
                Assert.Equal(eep, $"{telegram.DataUte.Rorg:X2}-{telegram.DataUte.Func:X2}-{telegram.DataUte.Type:X2}");
        }

        [Theory]
        [InlineData("08 10", Data_Type.GET_LINK_TABLE_METADATA_RESPONSE, "30 00 00 00 04")]
        [InlineData("08 11", Data_Type.GET_LINK_TABLE_RESPONSE, "00 00 01A00010 F60201 00")]
        [InlineData("08 30", Data_Type.GET_DEVICE_CONFIGURATION_RESPONSE, "0001 01 02")]
        [InlineData("02 40", Data_Type.REMOTE_COMMISSIONING_ACKNOWLEDGE, "")]
        public void RemoteManagementAnswerGivesItsKindSenderAndPayload(string function, Data_Type type, string payload)
        {
            var telegram = new Telegram();

            // Type 7 data is the function, manufacturer 07FF and the payload. The optional part
            // carries two IDs, DeviceId must be the second (01A00001), and Data must hold only the
            // payload.
            Assert.True(telegram.Analyse(TelegramTests.Frame(7, Hex(function + "07FF" + payload), Hex("01A0B0C0 01A00001 3C 00"))));
            Assert.Equal(type, telegram.DataType);
            Assert.Equal(Device, telegram.DeviceId);
            Assert.Equal(Hex(payload), telegram.Data);
        }

        [Fact]
        public void VersionResponseOf33BytesCarriesTheChipId()
        {
            var telegram = new Telegram();
            // The groups add up to 1+4+4+4+4+11+5 = 33 bytes. The chip ID follows the return code
            // and two 4-byte groups, at offset 9, where Skip(9) reads it.
            byte[] data = Hex("00 020B0100 02060300 01A0B0C0 454F0103 4741544557415920535441 4E442D494E");

            Assert.True(telegram.Analyse(TelegramTests.Frame(2, data, new byte[0])));
            Assert.Equal(Data_Type.GET_VERSION_RESPONSE, telegram.DataType);
            Assert.Equal(Hex("01A0B0C0"), telegram.Data.Skip(9).Take(4));
        }

        /// <summary>
        /// Each row's label is passed to Assert.False as its message, so a failing row is named.
        /// </summary>
        public static IEnumerable<object[]> Malformed => new[]
        {
            new object[] { "too short", Hex("55 00 01 00 05 70") },
            new object[] { "wrong sync", Hex("AA 00 05 01 02 DB 00 FF A0 00 00 09 00") },
            new object[] { "radio optional length 6", Radio("A5 E0 47 FF 80", "01 FF FF FF FF 2D") },
            new object[] { "radio data of 5 bytes", TelegramTests.Frame(1, Hex("D0 01A00001"), Hex("01 FF FF FF FF 2D 00")) },
            new object[] { "4BS of 3 bytes", Radio("A5 E0 47 FF") },
            new object[] { "remote optional length 9", TelegramTests.Frame(7, Hex("0810 07FF 3000000004"), Hex("01A0B0C0 01A00001 3C")) },
            new object[] { "remote data of 3 bytes", TelegramTests.Frame(7, Hex("0810 07"), Hex("01A0B0C0 01A00001 3C 00")) },
            new object[] { "return code 01", TelegramTests.Frame(2, Hex("01 FFA00000"), Hex("09")) },
            new object[] { "event packet type 4", TelegramTests.Frame(4, Hex("04"), new byte[0]) }
        };

        [Theory]
        [MemberData(nameof(Malformed))]
        public void MalformedOrUnknownFrameIsRefused(string what, byte[] frame)
        {
            Assert.False(new Telegram().Analyse(frame), what);
        }

        [Theory]
        [InlineData("55 00 01 00 05 70")]
        [InlineData("AA 00 01 00 05 70 08 38")]
        public void PacketOfSixBytesOrWrongSyncIsALengthError(string frame)
        {
            // Both a six-byte packet and a frame that does not start with 0x55 give LengthError.
            Assert.Equal(PacketReturn.LengthError, new Packet().PacketAnalyse(Hex(frame)));
        }

        [Theory]
        [InlineData("30 01 08 00 04", true, true, 4)]
        [InlineData("10 00 00 02 06", false, true, 6)]
        [InlineData("20 01 08 00 00", true, false, 0)]
        public void LinkTableMetadataGivesTablesAndInboundRows(string metadata, bool outbound, bool inbound, int rows)
        {
            // The three rows cover both tables, inbound only, and outbound only with no inbound
            // rows.
            var table = new LinkTable_Struct(Device, Hex(metadata));

            Assert.Equal(outbound, table.metaData.hasOutbound);
            Assert.Equal(inbound, table.metaData.hasInbound);
            Assert.Equal(rows, table.metaData.inboundSize);
        }

        [Fact]
        public void ReadJoinsASplitFrameAndSkipsBadCrcsAndNoise()
        {
            // Byte 5 is the header CRC and the last byte is the data CRC, as Frames below checks
            // them. XOR with 0xFF changes every bit, so neither CRC can still match.
            byte[] frame = TelegramTests.Frame(2, Hex("00 FF A0 00 00"), Hex("09"));
            byte[] badHeader = (byte[])frame.Clone();
            badHeader[5] ^= 0xFF;
            byte[] badData = (byte[])frame.Clone();
            badData[frame.Length - 1] ^= 0xFF;
            using (var pty = new Pty())
            {
                // The port's inner SerialPort is fetched by reflection and handed to Read.
                SerialPort port = Ui.Field<SerialPort>(pty.Port, "m_port");
                pty.Write(frame.Take(5).ToArray());
                // Five bytes are not a whole frame, so Read returns null and the rest must join
                // them.
                Assert.Null(pty.Port.Read(port));
                pty.Write(frame.Skip(5).ToArray());
                Assert.Equal(frame, pty.Port.Read(port));
                // Read must skip the frame with the bad header CRC and the one with the bad data
                // CRC, then return the good frame behind them.
                pty.Write(Common.ConcatArrays(badHeader, badData, frame));
                Assert.Equal(frame, pty.Port.Read(port));
                pty.Write(Common.ConcatArrays(new byte[300], frame));
                // Up to three reads are allowed to get past the 300 zero bytes. Select is lazy, so
                // reading stops at the first frame returned.
                Assert.Equal(frame, Enumerable.Range(0, 3).Select(i => pty.Port.Read(port)).FirstOrDefault(f => f != null));
            }
        }

        [Fact]
        public void DataReceivedHandsOnEachFrameOfABurstAndOutlivesAFailingHandler()
        {
            byte[] first = TelegramTests.Frame(2, Hex("00 FF A0 00 00"), Hex("09"));
            byte[] second = TelegramTests.Frame(2, Hex("00 01 A0 B0 C0"), Hex("09"));
            // Port_DataReceived is called directly instead of waiting for the serial event, so the
            // test controls when the bytes are read.
            MethodInfo dataReceived = typeof(SerialPortCommunication).GetMethod("Port_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var pty = new Pty())
            {
                SerialPort port = Ui.Field<SerialPort>(pty.Port, "m_port");
                var received = new List<byte[]>();
                SerialPortCommunication.DeviceDataArrayReceived keep = data => received.Add(data);
                pty.Port.OnDeviceDataArrayReceived += keep;
                // Both frames go out in one write; the 100 ms sleep lets them cross the terminal
                // pair before the handler reads.
                pty.Write(Common.ConcatArrays(first, second));
                Thread.Sleep(100);
                dataReceived.Invoke(pty.Port, new object[] { port, null });
                Assert.Equal(new[] { first, second }, received);

                pty.Port.OnDeviceDataArrayReceived -= keep;
                pty.Port.OnDeviceDataArrayReceived += data => throw new InvalidOperationException("handler failed");
                pty.Write(first);
                Thread.Sleep(100);
                // MethodInfo.Invoke wraps a thrown exception in TargetInvocationException, so the
                // test passes only if Port_DataReceived contains the failing handler's exception
                // itself.
                dataReceived.Invoke(pty.Port, new object[] { port, null });
            }
        }

        /// <summary>
        /// Each sender with the frames it must write, from DESIGN.md: "earliest ms | type | data |
        /// optional".
        /// </summary>
        public static IEnumerable<object[]> Senders => new[]
        {
            new object[] { "unlock", (Action<SerialPortCommunication>)(p => Reman.Reman.Unlock(Code, Device, p)), new[]
            {
                "0 | 01 | C5 40 02 7F F0 01 12 34 56 78 00 00 00 00 8F | 03 01 A0 00 01 FF 00",
                "100 | 01 | C5 40 00 7F F2 27 00 00 00 00 00 00 00 00 8F | 03 01 A0 00 01 FF 00"
            } },
            new object[] { "broadcast unlock", (Action<SerialPortCommunication>)(p => Reman.Reman.Unlock(Code, p)), new[]
            {
                "0 | 01 | C5 40 02 7F F0 01 12 34 56 78 00 00 00 00 8F | 03 FF FF FF FF FF 00",
                "100 | 01 | C5 40 00 7F F2 27 00 00 00 00 00 00 00 00 8F | 03 FF FF FF FF FF 00"
            } },
            new object[] { "lock", (Action<SerialPortCommunication>)(p => Reman.Reman.Lock(Code, Device, p, 300)), new[]
            {
                "300 | 01 | C5 40 02 7F F0 02 12 34 56 78 00 00 00 00 8F | 03 01 A0 00 01 FF 00"
            } },
            new object[] { "set code", (Action<SerialPortCommunication>)(p => Reman.Reman.SetCode(Hex("87654321"), Device, p, 200)), new[]
            {
                "200 | 01 | C5 40 02 7F F0 03 87 65 43 21 00 00 00 00 8F | 03 01 A0 00 01 FF 00"
            } },
            new object[] { "action", (Action<SerialPortCommunication>)(p => Reman.Reman.Action(Device, p)), new[]
            {
                "100 | 01 | C5 40 00 7F F0 05 00 00 00 00 00 00 00 00 8F | 03 01 A0 00 01 FF 00"
            } },
            new object[] { "get metadata", (Action<SerialPortCommunication>)(p => Recom.GetMetadata(Device, p, 50)), new[]
            {
                "50 | 01 | C5 40 00 7F F2 10 00 00 00 00 00 00 00 00 8F | 03 01 A0 00 01 FF 00"
            } },
            new object[] { "get link table", (Action<SerialPortCommunication>)(p => Recom.GetLinkTable(Device, 0, 3, p, 50)), new[]
            {
                "50 | 01 | C5 C0 01 FF F2 11 00 00 03 00 00 00 00 00 8F | 03 01 A0 00 01 FF 00"
            } },
            new object[] { "remote learn", (Action<SerialPortCommunication>)(p => Recom.SetRemoteLearn(Device, p, 50)), new[]
            {
                "50 | 01 | C5 80 01 7F F2 20 00 FF 00 00 00 00 00 00 8F | 03 01 A0 00 01 FF 00"
            } },
            new object[] { "get parameter", (Action<SerialPortCommunication>)(p => Recom.GetParameter(Device, 1, 2, p, 50)), new[]
            {
                "50 | 07 | 02 30 07 FF 00 01 00 02 00 | 01 A0 00 01 00 00 00 00 FF 00"
            } },
            new object[] { "get parameter above 255", (Action<SerialPortCommunication>)(p => Recom.GetParameter(Device, 0x0102, 0x0203, p, 50)), new[]
            {
                "50 | 07 | 02 30 07 FF 01 02 02 03 00 | 01 A0 00 01 00 00 00 00 FF 00"
            } },
            new object[] { "set parameter", (Action<SerialPortCommunication>)(p => Recom.SetParameter(Device,
                new List<Set_Parameter_struct> { new Set_Parameter_struct(0, 1, 1), new Set_Parameter_struct(0x0102, 2, 0x1234) }, p)), new[]
            {
                "0 | 07 | 02 31 07 FF 00 00 01 01 01 02 02 12 34 | 01 A0 00 01 00 00 00 00 FF 00"
            } },
            new object[] { "set link table", (Action<SerialPortCommunication>)(p => Recom.SetLinkTable(Device, new List<Set_LinkTable_struct>
            {
                new Set_LinkTable_struct(0, Hex("01A00010"), Hex("F60201"), 0), new Set_LinkTable_struct(1, Hex("01A00011"), Hex("A53808"), 2)
            }, p)), new[]
            {
                "0 | 07 | 02 12 07 FF 00 00 01 A0 00 10 F6 02 01 00 01 01 A0 00 11 A5 38 08 02 | 01 A0 00 01 00 00 00 00 FF 00"
            } }
        };

        [Theory]
        [MemberData(nameof(Senders))]
        public void SenderWritesTheDesignFrames(string sender, Action<SerialPortCommunication> send, string[] expected)
        {
            using (var pty = new Pty())
            {
                // Started before the call, so each frame's time counts from the moment the sender
                // was called.
                var watch = Stopwatch.StartNew();
                send(pty.Port);
                List<Tuple<long, string>> frames = pty.Frames(watch, expected.Length);

                // The text after the first "| " drops the earliest-ms column, leaving "type | data
                // | optional", the form Frames produces.
                Assert.Equal(expected.Select(e => e.Substring(e.IndexOf('|') + 2)), frames.Select(f => f.Item2));
                // The first space-separated field is the earliest ms, so the second unlock frame
                // must come 100 ms or more after the call.
                for (int i = 0; i < expected.Length; i++)
                    Assert.True(frames[i].Item1 >= int.Parse(expected[i].Split(' ')[0]), sender + " frame " + i + " came after " + frames[i].Item1 + " ms");
            }
        }

        /// <summary>
        /// A raw pseudo-terminal pair: the program's serial port on the slave, the test on the master.
        /// </summary>
        private sealed class Pty : IDisposable
        {
            /// <summary>
            /// These are libc calls, so Pty needs a Unix system that provides openpty.
            /// </summary>
            [DllImport("libc")] private static extern int openpty(out int master, out int slave, IntPtr name, IntPtr termp, IntPtr winp);
            [DllImport("libc")] private static extern IntPtr ptsname(int fd);
            [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
            [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
            [DllImport("libc")] private static extern int tcsetattr(int fd, int actions, byte[] termios);
            [DllImport("libc")] private static extern int poll(int[] pollfd, UIntPtr count, int milliseconds);
            [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buffer, UIntPtr count);
            [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, UIntPtr count);
            [DllImport("libc")] private static extern int close(int fd);

            private readonly int master, slave;
            public readonly SerialPortCommunication Port;

            public Pty()
            {
                // openpty returns 0 on success.
                Assert.Equal(0, openpty(out master, out slave, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero));
                // The termios struct is handled as opaque bytes. cfmakeraw turns off echo, line
                // editing and character translation so bytes pass unchanged, and tcsetattr with 0
                // (TCSANOW) applies this at once.
                var termios = new byte[256];
                tcgetattr(slave, termios);
                cfmakeraw(termios);
                tcsetattr(slave, 0, termios);
                // ptsname gives the path of the slave device, which the port opens.
                Port = new SerialPortCommunication(Marshal.PtrToStringAnsi(ptsname(master)), false);
            }

            public void Write(byte[] bytes)
            {
                // Bytes written to the master arrive at the slave as input to the port.
                write(master, bytes, (UIntPtr)bytes.Length);
            }

            /// <summary>
            /// The frames written on the port, each as "type | data | optional" with the ms it came
            /// after, once their CRCs are checked with the program's Crc8; waits 300 ms past the
            /// expected count for any extra frame.
            /// </summary>
            public List<Tuple<long, string>> Frames(Stopwatch watch, int count)
            {
                var frames = new List<Tuple<long, string>>();
                var bytes = new List<byte>();
                var chunk = new byte[512];
                // A 3-second limit from the call. Once the expected count is reached, it becomes
                // 300 ms after that frame, so a surplus frame is still caught and fails the
                // caller's comparison.
                long end = 3000;
                while (watch.ElapsedMilliseconds < end)
                {
                    // The int pair stands for struct pollfd: the fd, then events and revents
                    // packed in one int, where 1 asks for readable data (POLLIN). poll waits up to
                    // 20 ms.
                    if (poll(new[] { master, 1 }, (UIntPtr)1, 20) > 0)
                        bytes.AddRange(chunk.Take((int)read(master, chunk, (UIntPtr)chunk.Length)));
                    // An ESP3 frame is sync, a 2-byte data length, the optional length, type,
                    // header CRC, data, optional and data CRC: 7 bytes plus both lengths. The
                    // get-parameter frame has 9 data and 10 optional bytes, so 26 bytes.
                    while (bytes.Count >= 7 && bytes.Count >= 7 + (bytes[1] << 8 | bytes[2]) + bytes[3])
                    {
                        int length = 7 + (bytes[1] << 8 | bytes[2]) + bytes[3];
                        byte[] frame = bytes.Take(length).ToArray();
                        bytes.RemoveRange(0, length);
                        Assert.Equal(0x55, frame[0]);
                        // The header CRC covers bytes 1 to 4; the data CRC covers data and
                        // optional together.
                        Assert.Equal(Crc8.ComputeChecksum(frame.Skip(1).Take(4).ToArray()), frame[5]);
                        Assert.Equal(Crc8.ComputeChecksum(frame.Skip(6).Take(length - 7).ToArray()), frame[length - 1]);
                        int data = frame[1] << 8 | frame[2];
                        // Byte 4 is the packet type.
                        frames.Add(Tuple.Create(watch.ElapsedMilliseconds, Text(frame.Skip(4).Take(1)) + " | " +
                            Text(frame.Skip(6).Take(data)) + " | " + Text(frame.Skip(6 + data).Take(frame[3]))));
                        if (frames.Count == count)
                            end = watch.ElapsedMilliseconds + 300;
                    }
                }
                // Any bytes left over would be a partial frame.
                Assert.Empty(bytes);
                return frames;
            }

            public void Dispose()
            {
                // The port is disposed before the descriptors of its terminal pair are closed.
                Port.Dispose();
                close(slave);
                close(master);
            }
        }
    }
}
