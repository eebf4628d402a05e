// Stand-in for the USB gateway (ESP3) and its EnOcean devices, used to run the program on a machine
// without them. This file holds one radio device: its lock state, unlock code, parameters and
// inbound link table, and the answers it gives to Remote Management and Remote Commissioning.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ProComm.Stubs.Gateway
{
    /// <summary>
    /// One device from the devices file, with the state a real one keeps between commands.
    /// </summary>
    class Device
    {
        public const int UNLOCK = 0x001;
        public const int LOCK = 0x002;
        public const int SET_CODE = 0x003;
        public const int ACTION = 0x005;
        public const int GET_METADATA = 0x210;
        public const int GET_LINK_TABLE = 0x211;
        public const int SET_LINK_TABLE = 0x212;
        public const int REMOTE_LEARN = 0x220;
        public const int GET_PRODUCT_ID = 0x227;
        public const int GET_CONFIG = 0x230;
        public const int SET_CONFIG = 0x231;
        public const int ACKNOWLEDGE = 0x240;
        public const int GET_METADATA_ANSWER = 0x810;
        public const int GET_LINK_TABLE_ANSWER = 0x811;
        public const int GET_PRODUCT_ID_ANSWER = 0x827;
        public const int GET_CONFIG_ANSWER = 0x830;

        public readonly uint Id;
        public readonly byte[] ProductId;
        public readonly bool Mains;
        public readonly byte[] Eep;
        public readonly int InboundSize;
        public uint Code;
        public bool Locked = true;

        // Parameter index -> (length in bytes, value).
        private readonly Dictionary<int, KeyValuePair<byte, uint>> parameters = new Dictionary<int, KeyValuePair<byte, uint>>();
        // Inbound link table, 8 bytes an entry: ID 4, EEP 3, channel.
        private readonly byte[][] links;

        public Device(uint id, byte[] productId, bool mains, byte[] eep, int inboundSize, uint code)
        {
            Id = id;
            ProductId = productId;
            Mains = mains;
            Eep = eep;
            InboundSize = inboundSize;
            Code = code;
            links = new byte[inboundSize][];
            for (int i = 0; i < inboundSize; i++)
                links[i] = new byte[8];
        }

        public string Name
        {
            get { return Id.ToString("X8"); }
        }

        /// <summary>
        /// Reads the devices file: `ID productId mains|battery EEP inboundSize unlockCode` a line,
        /// `#` starts a comment. Throws FormatException naming the bad line.
        /// </summary>
        public static List<Device> Load(string path)
        {
            List<Device> devices = new List<Device>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0)
                    line = line.Substring(0, hash);
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;

                try
                {
                    if (f.Length != 6)
                        throw new FormatException("6 fields expected");
                    uint id = ParseHex32(f[0]);
                    byte[] productId = ParseHex(f[1], 6);
                    bool mains;
                    if (f[2] == "mains")
                        mains = true;
                    else if (f[2] == "battery")
                        mains = false;
                    else
                        throw new FormatException("mains or battery expected");
                    byte[] eep = ParseHex(f[3].Replace("-", ""), 3);
                    int size = int.Parse(f[4], CultureInfo.InvariantCulture);
                    if (size < 0 || size > 255)
                        throw new FormatException("inbound size out of range");
                    uint code = ParseHex32(f[5]);
                    foreach (Device d in devices)
                    {
                        if (d.Id == id)
                            throw new FormatException("duplicate ID");
                    }
                    devices.Add(new Device(id, productId, mains, eep, size, code));
                }
                catch (Exception e)
                {
                    throw new FormatException(path + " line " + lineNo + ": " + e.Message);
                }
            }
            return devices;
        }

        /// <summary>
        /// Exactly 8 hex digits to a number; anything else throws FormatException.
        /// </summary>
        public static uint ParseHex32(string s)
        {
            byte[] b = ParseHex(s, 4);
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        /// <summary>
        /// Exactly 2*count hex digits to bytes; anything else throws FormatException.
        /// </summary>
        public static byte[] ParseHex(string s, int count)
        {
            if (s.Length != count * 2)
                throw new FormatException("'" + s + "' is not " + count * 2 + " hex digits");
            byte[] b = new byte[count];
            for (int i = 0; i < count; i++)
                b[i] = byte.Parse(s.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return b;
        }

        /// <summary>
        /// Takes one addressed command. Returns the answer (function, payload), or null when the
        /// device gives none. maxPayload caps answers that list entries, so each frame fits the
        /// program's 255-byte receive buffer.
        /// </summary>
        public KeyValuePair<int, byte[]>? Take(int function, byte[] payload, int maxPayload)
        {
            if (function == UNLOCK)
            {
                if (payload.Length >= 4 && ReadUInt(payload, 0, 4) == Code)
                {
                    Locked = false;
                    Program.Say(Name + " UNLOCKED");
                }
                return null;
            }
            if (Locked)
                return null;

            switch (function)
            {
                case LOCK:
                    if (payload.Length >= 4 && ReadUInt(payload, 0, 4) == Code)
                    {
                        Locked = true;
                        Program.Say(Name + " LOCKED");
                    }
                    return null;
                case SET_CODE:
                    if (payload.Length >= 4)
                    {
                        Code = ReadUInt(payload, 0, 4);
                        Program.Say(Name + " CODE " + Code.ToString("X8"));
                    }
                    return null;
                case ACTION:
                    Program.Say(Name + " ACTION");
                    return null;
                case REMOTE_LEARN:
                    Program.Say(Name + " REMOTE LEARN");
                    return null;
                case GET_PRODUCT_ID:
                    return Answer(GET_PRODUCT_ID_ANSWER, ProductId);
                case GET_METADATA:
                    return Answer(GET_METADATA_ANSWER, Metadata());
                case GET_LINK_TABLE:
                    return Answer(GET_LINK_TABLE_ANSWER, LinkTable(payload, maxPayload));
                case GET_CONFIG:
                    return Answer(GET_CONFIG_ANSWER, Configuration(payload, maxPayload));
                case SET_CONFIG:
                    SetConfiguration(payload);
                    return Answer(ACKNOWLEDGE, new byte[0]);
                case SET_LINK_TABLE:
                    SetLinkTable(payload);
                    return Answer(ACKNOWLEDGE, new byte[0]);
                default:
                    return null;
            }
        }

        private static KeyValuePair<int, byte[]> Answer(int function, byte[] payload)
        {
            return new KeyValuePair<int, byte[]>(function, payload);
        }

        /// <summary>
        /// 5 bytes: flags (0x10 inbound table supported), current and max outbound size, current
        /// and max inbound size.
        /// </summary>
        private byte[] Metadata()
        {
            int used = 0;
            foreach (byte[] entry in links)
            {
                if (!IsEmpty(entry))
                    used++;
            }
            return new byte[] { (byte)(InboundSize > 0 ? 0x10 : 0x00), 0, 0, (byte)used, (byte)InboundSize };
        }

        /// <summary>
        /// Request payload: direction, start index, end index. Answer: direction 00, then index,
        /// ID 4, EEP 3 and channel for each entry from start to min(end, size - 1).
        /// </summary>
        private byte[] LinkTable(byte[] request, int maxPayload)
        {
            List<byte> answer = new List<byte> { 0x00 };
            if (request.Length >= 3 && request[0] == 0x00)
            {
                int end = Math.Min(request[2], InboundSize - 1);
                for (int i = request[1]; i <= end && answer.Count + 9 <= maxPayload; i++)
                {
                    answer.Add((byte)i);
                    answer.AddRange(links[i]);
                }
            }
            return answer.ToArray();
        }

        /// <summary>
        /// Request payload: start 2 bytes, end 2 bytes, length. Answer: index 2 bytes, length and
        /// value (high byte first) for each index from start to end; an unset index is 1 byte 0.
        /// </summary>
        private byte[] Configuration(byte[] request, int maxPayload)
        {
            List<byte> answer = new List<byte>();
            if (request.Length >= 4)
            {
                int start = (int)ReadUInt(request, 0, 2);
                int end = (int)ReadUInt(request, 2, 2);
                for (int i = start; i <= end; i++)
                {
                    KeyValuePair<byte, uint> p;
                    if (!parameters.TryGetValue(i, out p))
                        p = new KeyValuePair<byte, uint>(1, 0);
                    if (answer.Count + 3 + p.Key > maxPayload)
                        break;
                    answer.Add((byte)(i >> 8));
                    answer.Add((byte)i);
                    answer.Add(p.Key);
                    for (int b = p.Key - 1; b >= 0; b--)
                        answer.Add(b < 4 ? (byte)(p.Value >> (8 * b)) : (byte)0);
                }
            }
            return answer.ToArray();
        }

        /// <summary>
        /// Entries: index 2 bytes, length, value of that many bytes high first. Stops at the
        /// first entry that does not fit the payload.
        /// </summary>
        private void SetConfiguration(byte[] payload)
        {
            int i = 0;
            while (i + 3 <= payload.Length)
            {
                int index = (int)ReadUInt(payload, i, 2);
                byte length = payload[i + 2];
                if (length == 0 || i + 3 + length > payload.Length)
                    break;
                // Values longer than 4 bytes keep their low 4 bytes.
                uint value = ReadUInt(payload, i + 3 + Math.Max(0, length - 4), Math.Min((int)length, 4));
                parameters[index] = new KeyValuePair<byte, uint>(length, value);
                Program.Say(Name + " PARAM " + index + " = " + value);
                i += 3 + length;
            }
        }

        /// <summary>
        /// Payload: direction (0 = inbound), then 9-byte entries: index, ID 4, EEP 3, channel.
        /// Entries past the table size are dropped.
        /// </summary>
        private void SetLinkTable(byte[] payload)
        {
            if (payload.Length < 1 || payload[0] != 0x00)
                return;
            for (int i = 1; i + 9 <= payload.Length; i += 9)
            {
                int index = payload[i];
                if (index >= InboundSize)
                    continue;
                Array.Copy(payload, i + 1, links[index], 0, 8);
                byte[] e = links[index];
                Program.Say(string.Format("{0} LINK {1} {2:X2}{3:X2}{4:X2}{5:X2} {6:X2}{7:X2}{8:X2} {9:X2}",
                    Name, index, e[0], e[1], e[2], e[3], e[4], e[5], e[6], e[7]));
            }
        }

        private static bool IsEmpty(byte[] entry)
        {
            // Empty entry: ID 00000000, EEP 000000, channel 0.
            foreach (byte b in entry)
            {
                if (b != 0)
                    return false;
            }
            return true;
        }

        public static uint ReadUInt(byte[] b, int offset, int count)
        {
            uint v = 0;
            for (int i = 0; i < count; i++)
                v = v << 8 | b[offset + i];
            return v;
        }
    }
}
