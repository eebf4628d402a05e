// Stand-in for the USB gateway (ESP3) and its EnOcean devices, used to run the program on a machine
// without them. It opens a pseudo-terminal for the program to use as its serial port, writes the
// registry entries Windows writes for an FTDI dongle, answers ESP3 frames as the gateway and its
// devices would, and sends the telegrams a person at a device causes (lines on standard input).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Mono.Unix;
using Mono.Unix.Native;

namespace ProComm.Stubs.Gateway
{
    class Program
    {
        private const string USAGE =
            "usage: run.sh [--devices FILE] [--base-id XXXXXXXX] [--chip-id XXXXXXXX]\n" +
            "stdin: learn ID | signal ID | data ID | quit";
        private const string SERIALCOMM = @"HARDWARE\DEVICEMAP\SERIALCOMM";
        private const string FTDIBUS = @"SYSTEM\ControlSet001\Enum\FTDIBUS";
        private const byte PACKET_RADIO_ERP1 = 0x01;
        private const byte PACKET_RESPONSE = 0x02;
        private const byte PACKET_COMMON_COMMAND = 0x05;
        private const byte PACKET_REMOTE_MAN_COMMAND = 0x07;
        private const byte DBM = 0x3C;
        // The program keeps at most 255 bytes of a frame: 6 header, data, 10 optional, 1 CRC, and
        // the data starts with function 2 and manufacturer 2.
        private const int MAX_ANSWER_PAYLOAD = 255 - 6 - 10 - 1 - 4;
        private const int BROADCAST_SPACING_MS = 500;

        private static readonly object outLock = new object();
        private static readonly object writeLock = new object();
        private static readonly object quitLock = new object();
        private static List<Device> devices;
        private static byte[] baseId = { 0xFF, 0xA0, 0x00, 0x00 };
        private static byte[] chipId = { 0x01, 0xA0, 0xB0, 0xC0 };
        private static int master = -1;
        private static int slave = -1;
        private static string portPath;
        private static string valueName;
        private static string ftdiKey;
        private static string ftdiLink;
        private static volatile bool stopping;
        private static bool cleanedUp;

        static int Main(string[] args)
        {
            // run.sh passes the devices.txt beside it.
            string devicesPath = "devices.txt";
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string value = i + 1 < args.Length ? args[i + 1] : null;
                    if (args[i] == "--devices" && value != null)
                        devicesPath = args[++i];
                    else if (args[i] == "--base-id" && value != null)
                        baseId = Device.ParseHex(args[++i], 4);
                    else if (args[i] == "--chip-id" && value != null)
                        chipId = Device.ParseHex(args[++i], 4);
                    else
                        throw new ArgumentException("unknown option " + args[i]);
                }
                devices = Device.Load(devicesPath);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(USAGE);
                return 2;
            }

            // Signals are watched before the registry is written, and wait for it to be written
            // in full, so no signal leaves entries behind.
            UnixSignal[] watched =
            {
                new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGHUP)
            };
            Thread signals = new Thread(() => WaitForSignal(watched)) { IsBackground = true };
            signals.Start();
            lock (quitLock)
            {
                try
                {
                    OpenPty();
                    Register();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("gateway: " + e.Message);
                    CleanUp();
                    return 1;
                }
            }
            Say("PORT " + portPath);

            Thread reader = new Thread(ReadPort) { IsBackground = true };
            reader.Start();

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                    break;
                Command(line.Trim());
            }
            Quit(0);
            return 0;
        }

        /// <summary>
        /// Writes one line to standard output at once, so a reader of the pipe sees each event as
        /// it happens.
        /// </summary>
        public static void Say(string line)
        {
            lock (outLock)
            {
                Console.Out.WriteLine(line);
                Console.Out.Flush();
            }
        }

        private static void Quit(int exitCode)
        {
            lock (quitLock)
            {
                stopping = true;
                CleanUp();
                Environment.Exit(exitCode);
            }
        }

        private static void WaitForSignal(UnixSignal[] watched)
        {
            int which = UnixSignal.WaitAny(watched, -1);
            Quit(128 + (int)watched[which].Signum);
        }

        #region Pseudo-terminal

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        private const short POLLIN = 0x001;
        private const int TCSANOW = 0;

        [DllImport("libc", SetLastError = true)]
        private static extern int openpty(out int amaster, out int aslave, IntPtr name, IntPtr termp, IntPtr winp);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)]
        private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)]
        private static extern int tcsetattr(int fd, int optionalActions, byte[] termios);
        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, UIntPtr nfds, int timeout);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int fd, byte[] buf, UIntPtr count);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buf, UIntPtr count);
        [DllImport("libc", SetLastError = true)]
        private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkpath);

        /// <summary>
        /// Opens the pty pair in raw mode. The slave end stays open here too, so the program may
        /// open and close the port as often as it likes without the master seeing a hang-up.
        /// </summary>
        private static void OpenPty()
        {
            if (openpty(out master, out slave, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) != 0)
                throw new IOException("openpty failed, errno " + Marshal.GetLastWin32Error());
            // Larger than struct termios on any Linux; cfmakeraw only touches the flags it knows.
            byte[] termios = new byte[256];
            if (tcgetattr(slave, termios) != 0)
                throw new IOException("tcgetattr failed, errno " + Marshal.GetLastWin32Error());
            cfmakeraw(termios);
            if (tcsetattr(slave, TCSANOW, termios) != 0)
                throw new IOException("tcsetattr failed, errno " + Marshal.GetLastWin32Error());
            portPath = Marshal.PtrToStringAnsi(ptsname(master));
        }

        private static void ReadPort()
        {
            PollFd[] fds = { new PollFd { fd = master, events = POLLIN } };
            byte[] chunk = new byte[4096];
            List<byte> pending = new List<byte>();
            while (!stopping)
            {
                fds[0].revents = 0;
                if (poll(fds, (UIntPtr)1, 200) <= 0 || (fds[0].revents & POLLIN) == 0)
                {
                    // 200 ms without bytes: an unfinished frame will not be finished, so its sync
                    // byte is dropped and the search goes on after it.
                    if (pending.Count == 0)
                        continue;
                    pending.RemoveAt(0);
                }
                else
                {
                    long n = (long)read(master, chunk, (UIntPtr)chunk.Length);
                    if (n <= 0)
                    {
                        Thread.Sleep(50);
                        continue;
                    }
                    for (int i = 0; i < n; i++)
                        pending.Add(chunk[i]);
                }
                byte[] frame;
                while ((frame = NextFrame(pending)) != null)
                {
                    try
                    {
                        Handle(frame);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("gateway: " + e);
                    }
                }
            }
        }

        private static void Send(byte[] frame)
        {
            lock (writeLock)
            {
                int done = 0;
                while (done < frame.Length)
                {
                    byte[] rest = new byte[frame.Length - done];
                    Array.Copy(frame, done, rest, 0, rest.Length);
                    long n = (long)write(master, rest, (UIntPtr)rest.Length);
                    if (n <= 0)
                        return;
                    done += (int)n;
                }
            }
        }

        #endregion

        #region ESP3

        /// <summary>
        /// ESP3 CRC8: polynomial 0x07, start 0.
        /// </summary>
        public static byte Crc8(byte[] data, int offset, int count)
        {
            byte crc = 0;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
            }
            return crc;
        }

        public static byte[] Frame(byte type, byte[] data, byte[] optional)
        {
            byte[] frame = new byte[7 + data.Length + optional.Length];
            frame[0] = 0x55;
            frame[1] = (byte)(data.Length >> 8);
            frame[2] = (byte)data.Length;
            frame[3] = (byte)optional.Length;
            frame[4] = type;
            frame[5] = Crc8(frame, 1, 4);
            Array.Copy(data, 0, frame, 6, data.Length);
            Array.Copy(optional, 0, frame, 6 + data.Length, optional.Length);
            frame[frame.Length - 1] = Crc8(frame, 6, data.Length + optional.Length);
            return frame;
        }

        /// <summary>
        /// Takes the first whole frame with good CRCs off the front of pending, or returns null
        /// when more bytes are needed. Bytes before a sync byte, and a sync byte whose header or
        /// data CRC fails, are dropped so the search resumes at the next 0x55.
        /// </summary>
        private static byte[] NextFrame(List<byte> pending)
        {
            while (true)
            {
                int sync = pending.IndexOf(0x55);
                if (sync < 0)
                {
                    pending.Clear();
                    return null;
                }
                pending.RemoveRange(0, sync);
                if (pending.Count < 6)
                    return null;
                byte[] header = pending.GetRange(0, 6).ToArray();
                if (Crc8(header, 1, 4) != header[5])
                {
                    pending.RemoveAt(0);
                    continue;
                }
                int length = 7 + (header[1] << 8 | header[2]) + header[3];
                if (pending.Count < length)
                    return null;
                byte[] frame = pending.GetRange(0, length).ToArray();
                if (Crc8(frame, 6, length - 7) != frame[length - 1])
                {
                    pending.RemoveAt(0);
                    continue;
                }
                pending.RemoveRange(0, length);
                return frame;
            }
        }

        private static void Handle(byte[] frame)
        {
            int dataLength = frame[1] << 8 | frame[2];
            byte[] data = new byte[dataLength];
            Array.Copy(frame, 6, data, 0, dataLength);
            byte[] optional = new byte[frame[3]];
            Array.Copy(frame, 6 + dataLength, optional, 0, optional.Length);

            switch (frame[4])
            {
                case PACKET_COMMON_COMMAND:
                    if (data.Length == 1 && data[0] == 0x08)
                    {
                        Say("RX GET_BASE_ID");
                        Send(Frame(PACKET_RESPONSE, Concat(new byte[] { 0x00 }, baseId), new byte[] { 0x09 }));
                    }
                    else if (data.Length == 1 && data[0] == 0x03)
                    {
                        Say("RX CO_RD_VERSION");
                        Send(Frame(PACKET_RESPONSE, Version(), new byte[0]));
                    }
                    break;
                case PACKET_RADIO_ERP1:
                    // SYS_EX: C5, SEQ/IDX, then 9-bit payload length, 11-bit manufacturer and
                    // 12-bit function, 4 payload bytes, sender 4, status; optional byte 1..4 is
                    // the destination.
                    if (data.Length == 15 && data[0] == 0xC5 && optional.Length == 7)
                    {
                        uint head = Device.ReadUInt(data, 2, 4);
                        int payloadLength = Math.Min((int)(head >> 23), 4);
                        byte[] payload = new byte[payloadLength];
                        Array.Copy(data, 6, payload, 0, payloadLength);
                        Remote((int)(head & 0xFFF), payload, Device.ReadUInt(optional, 1, 4));
                    }
                    break;
                case PACKET_REMOTE_MAN_COMMAND:
                    // Function 2, manufacturer 2, payload; optional: destination 4, sender 4, dBm,
                    // send-with-delay.
                    if (data.Length >= 4 && optional.Length == 10)
                    {
                        byte[] payload = new byte[data.Length - 4];
                        Array.Copy(data, 4, payload, 0, payload.Length);
                        Remote(data[0] << 8 | data[1], payload, Device.ReadUInt(optional, 0, 4));
                    }
                    break;
            }
        }

        /// <summary>
        /// CO_RD_VERSION answer: return code, app version 4, API version 4, chip ID 4, chip
        /// version 4, app description 16 (ASCII, zero padded).
        /// </summary>
        private static byte[] Version()
        {
            byte[] description = new byte[16];
            Encoding.ASCII.GetBytes("GATEWAY STAND-IN", 0, 16, description, 0);
            return Concat(new byte[] { 0x00, 0x02, 0x0B, 0x01, 0x00, 0x02, 0x06, 0x03, 0x00 }, chipId,
                new byte[] { 0x45, 0x4F, 0x01, 0x03 }, description);
        }

        private static readonly Dictionary<int, string> functionNames = new Dictionary<int, string>
        {
            { Device.UNLOCK, "UNLOCK" }, { Device.LOCK, "LOCK" }, { Device.SET_CODE, "SET_CODE" },
            { Device.ACTION, "ACTION" }, { Device.GET_METADATA, "GET_METADATA" },
            { Device.GET_LINK_TABLE, "GET_LINK_TABLE" }, { Device.REMOTE_LEARN, "REMOTE_LEARN" },
            { Device.GET_PRODUCT_ID, "GET_PRODUCT_ID" }, { Device.GET_CONFIG, "GET_CONFIG" },
            { Device.SET_CONFIG, "SET_CONFIG" }, { Device.SET_LINK_TABLE, "SET_LINK_TABLE" }
        };

        /// <summary>
        /// Hands a remote command to every device it is addressed to (its ID or FFFFFFFF) and sends
        /// each device's answer as a REMOTE_MAN_COMMAND from that device to the gateway's chip ID.
        /// </summary>
        private static void Remote(int function, byte[] payload, uint destination)
        {
            string name;
            if (!functionNames.TryGetValue(function, out name))
                return;
            Say("RX " + name + " " + destination.ToString("X8"));
            int slot = 0;
            foreach (Device device in devices)
            {
                if (destination != 0xFFFFFFFF && destination != device.Id)
                    continue;
                KeyValuePair<int, byte[]>? answer = device.Take(function, payload, MAX_ANSWER_PAYLOAD);
                if (answer == null)
                    continue;
                byte[] data = Concat(new byte[] { (byte)(answer.Value.Key >> 8), (byte)answer.Value.Key, 0x07, 0xFF },
                    answer.Value.Value);
                byte[] optional = Concat(chipId, IdBytes(device.Id), new byte[] { DBM, 0x00 });
                byte[] frame = Frame(PACKET_REMOTE_MAN_COMMAND, data, optional);
                if (destination != 0xFFFFFFFF)
                {
                    Send(frame);
                    continue;
                }
                // Devices answer a broadcast one after another, BROADCAST_SPACING_MS apart, so
                // that their answers do not collide on air.
                int delay = slot++ * BROADCAST_SPACING_MS;
                ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(delay); Send(frame); });
            }
        }

        #endregion

        #region Standard input

        /// <summary>
        /// One line from standard input: a person at a device making it send a telegram.
        /// </summary>
        private static void Command(string line)
        {
            if (line.Length == 0)
                return;
            string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            uint id;
            try
            {
                if (f.Length != 2)
                    throw new FormatException();
                id = Device.ParseHex32(f[1]);
            }
            catch (FormatException)
            {
                Say("ERROR bad line: " + line);
                return;
            }
            Device device = devices.Find(d => d.Id == id);
            byte[] user;
            switch (f[0])
            {
                case "learn":
                    if (device == null)
                    {
                        Say("ERROR unknown device " + id.ToString("X8"));
                        return;
                    }
                    user = TeachIn(device.Eep);
                    break;
                case "signal":
                    user = new byte[] { 0xD0, 0x09 };
                    break;
                case "data":
                    user = new byte[] { 0xA5, 0x00, 0x00, 0x00, 0x08 };
                    break;
                default:
                    Say("ERROR bad line: " + line);
                    return;
            }
            Say("TX " + f[0] + " " + id.ToString("X8"));
            byte[] data = Concat(user, IdBytes(id), new byte[] { 0x00 });
            Send(Frame(PACKET_RADIO_ERP1, data, new byte[] { 0x01, 0xFF, 0xFF, 0xFF, 0xFF, DBM, 0x00 }));
        }

        /// <summary>
        /// 4BS teach-in for an A5 EEP (FUNC, TYPE and manufacturer 0x7FF packed as the program's
        /// Learn_4BS reads them), else a UTE teach-in query as its DataUTE_Query reads it.
        /// </summary>
        private static byte[] TeachIn(byte[] eep)
        {
            byte rorg = eep[0], func = eep[1], type = eep[2];
            int manufacturer = 0x7FF;
            if (rorg == 0xA5)
            {
                return new byte[]
                {
                    0xA5, (byte)(func << 2 | type >> 5), (byte)(type << 3 | manufacturer >> 8),
                    (byte)manufacturer, 0x80
                };
            }
            return new byte[]
            {
                0xD4, 0xA0, 0xFF, (byte)manufacturer, (byte)(manufacturer >> 8), type, func, rorg
            };
        }

        #endregion

        #region Registry

        /// <summary>
        /// Writes what Windows writes when an FTDI dongle is plugged in: a SERIALCOMM value naming
        /// the port, and the FTDIBUS device key whose PortName is that port. Mono keeps key names in
        /// lower case on disk, so a link with the Windows spelling is put beside the key's folder
        /// for the program's `PID_...+serial` match on GetSubKeyNames.
        /// </summary>
        private static void Register()
        {
            int pid = System.Diagnostics.Process.GetCurrentProcess().Id;
            valueName = @"\Device\VCP" + pid;
            ftdiKey = "VID_0403+PID_6001+GW" + pid;

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SERIALCOMM))
            {
                key.SetValue(valueName, portPath, RegistryValueKind.String);
                key.Flush();
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(FTDIBUS + @"\" + ftdiKey + @"\0000\Device Parameters"))
            {
                key.SetValue("PortName", portPath, RegistryValueKind.String);
                key.Flush();
            }

            string folder = FindKeyFolder(ftdiKey.ToLowerInvariant());
            if (folder == null)
                throw new IOException("cannot find the registry folder of " + ftdiKey);
            string link = Path.Combine(Path.GetDirectoryName(folder), ftdiKey);
            if (link != folder)
            {
                if (symlink(Path.GetFileName(folder), link) != 0)
                    throw new IOException("symlink " + link + " failed, errno " + Marshal.GetLastWin32Error());
                ftdiLink = link;
            }
        }

        /// <summary>
        /// The folder Mono made for the FTDIBUS key: under MONO_REGISTRY_PATH when set, else under
        /// Mono's machine-wide or per-user store.
        /// </summary>
        private static string FindKeyFolder(string name)
        {
            string relative = Path.Combine("LocalMachine", "system", "controlset001", "enum", "ftdibus", name);
            List<string> roots = new List<string>();
            string env = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            if (!string.IsNullOrEmpty(env))
                roots.Add(env);
            roots.Add("/etc/mono/registry");
            roots.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "registry"));
            foreach (string root in roots)
            {
                string folder = Path.Combine(root, relative);
                if (Directory.Exists(folder))
                    return folder;
            }
            return null;
        }

        /// <summary>
        /// Removes this instance's registry value, key and link, and closes the pty. Runs once.
        /// </summary>
        private static void CleanUp()
        {
            if (cleanedUp)
                return;
            cleanedUp = true;
            try
            {
                if (ftdiLink != null)
                    File.Delete(ftdiLink);
                if (ftdiKey != null)
                {
                    using (RegistryKey bus = Registry.LocalMachine.OpenSubKey(FTDIBUS, true))
                    {
                        if (bus != null)
                            bus.DeleteSubKeyTree(ftdiKey, false);
                    }
                }
                if (valueName != null)
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SERIALCOMM, true))
                    {
                        if (key != null)
                        {
                            key.DeleteValue(valueName, false);
                            key.Flush();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("gateway: registry clean-up: " + e.Message);
            }
            if (master >= 0)
                close(master);
            if (slave >= 0)
                close(slave);
        }

        #endregion

        private static byte[] IdBytes(uint id)
        {
            return new byte[] { (byte)(id >> 24), (byte)(id >> 16), (byte)(id >> 8), (byte)id };
        }

        private static byte[] Concat(params byte[][] parts)
        {
            List<byte> all = new List<byte>();
            foreach (byte[] part in parts)
                all.AddRange(part);
            return all.ToArray();
        }
    }
}
