using System;

namespace ProComm.HAL
{
    /// <summary>
    /// Communication Telegram.
    /// </summary>
    public class Telegram
    {
        public byte[] DeviceId { get; private set; }        // sender address.
        public byte[] Data { get; private set; }            // User data of the telegram.

        public DateTime TimeStamp { get; private set; }     // Date système de réception du telegram.
        public string TimeMs { get; private set; }          // Heure en millisecondes système de réception du telegram.

        public long DBm { get; private set; }               // Intensité du signal d'origine du telegram.    
        public byte Security { get; private set; }          // Security level.
        public byte SubTelegram { get; private set; }       // Sub telegram number.

        public string Rorg { get; private set; }            // Le numéro Rorg utilisé pour l'encodage des données.
        public byte Status { get; private set; }            // Le champ « status » fournit des diagnostics de communication.
        public string Repeated { get; private set; }        // Repeated bit Lvl decoding.
        public byte[] DestinationId { get; private set; }   // Destination address.
        public byte SendWithDelay { get; private set; }     // Default send without parameter. = 0 when not defined.

        public DataUTE_Query DataUte { get; private set; }        // Valeurs de réglage de la méthode d'apprentissage universel (UTE).
        public Learn_4BS Learn4BS { get; private set; }         // Valeurs de réglage de la méthode d'apprentissage 4BS.

        public const int MAX_DATA = 250;
        public const int GET_VERSION_RESPONSE_DATA_LENGTH = 33;
        public Data_Type DataType { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="T:ProComm.HAL.Telegram" /> class.
        /// </summary>
        public Telegram()
        {
            DeviceId = new byte[4];    // sender address, 4 bytes 
            DestinationId = new byte[4];   // destination address, 4 bytes
            Data = new byte[MAX_DATA];
            TimeStamp = DateTime.Now;
            TimeMs = "";
            DBm = 0;
            Security = 0;
            SubTelegram = 1;
            Rorg = "";
            Status = 128;      // Default = 128 = Undefined.
            Repeated = "None";
            SendWithDelay = 0;
            DataType = Data_Type.NOT_DEFINED;
        }

        /// <summary>
        /// Decoding and analysis of a telegram received by the EnOcean device.
        /// </summary>
        /// <param name="telegram">RAW</param>
        /// <returns></returns>
        public bool Analyse(byte[] telegram)
        {
            try
            {
                // Shorter input cannot hold the sync byte, header, header checksum and a data
                // checksum.
                if (telegram.Length < 7) return false;      // End bytes not present.

                //RAW
                if (telegram[0] != 0x55) return false;    // Limite il analyse aux telegrammes.

                var p = new Packet();

                // Any non-zero result from the packet parser rejects the whole telegram.
                if (p.PacketAnalyse(telegram) != 0) return false;

                switch (p.PacketType)
                {

                    case HAL.PacketType.RADIO_ERP1:         //RADIO_ERP1 = 1
                        // Radio telegrams must carry exactly 7 optional bytes and at least 6 data
                        // bytes before the fields are read.
                        if (p.OptionalLength != 7) return false;
                        if (p.DataLength < 6) return false;

                        var radioData = new Data_RADIO_ERP1(p.DataPayload);
                        var Opt = new Optional_RADIO_ERP1(p.OptionalData);

                        Rorg = GetRorg(radioData.Choice);

                        this.Data = radioData.UserData;
                        this.DeviceId = radioData.SenderId;
                        this.Status = radioData.Status;
                        // Only the low four bits of the status byte give the repeat count; values
                        // 3 to 15 all map to "MAX".
                        this.Repeated = GetRepeatedLvl((byte)(Status & 0x0F));

                        this.SubTelegram = Opt.SubTelNum;
                        this.DestinationId = Opt.DestinationId;
                        this.DBm = Opt.DBm;
                        this.Security = Opt.SecurityLevel;

                        switch (radioData.Choice)
                        {

                            case 0xA5:      // 4BS
                                if (radioData.UserData.Length != Telegram.Learn_4BS.SIZE) return false;
                                // Bit 3 of the fourth data byte clear marks a teach-in telegram;
                                // data telegrams keep DataType NOT_DEFINED but still return true.
                                if ((radioData.UserData[3] & 0x08) == 0)
                                {
                                    DataType = Data_Type.LEARN_4BS;
                                    Learn4BS = new Learn_4BS(radioData.UserData);
                                }
                                break;

                            case 0xD4:      // UTE

                                if (radioData.UserData.Length != Telegram.DataUTE_Query.SIZE) return false;
                                DataType = Data_Type.DATA_UTE;
                                DataUte = new DataUTE_Query(radioData.UserData);
                                break;

                            case 0xD0:      // SIG
                                DataType = Data_Type.RemanSignal;
                                break;

                        }

                        break;

                    case PacketType.REMOTE_MAN_COMMAND:
                        // Remote-management packets need exactly 10 optional bytes and at least 4
                        // data bytes.
                        if (p.OptionalLength != 10) return false;
                        if (p.DataLength < 4) return false;


                        var RemanData = new Data_REMOTE_MAN(p.DataPayload);
                        var Opt_Reman = new Optional_REMOTE_MAN(p.OptionalData);

                        this.Data = RemanData.UserData;
                        this.DestinationId = Opt_Reman.DestinationId;
                        this.DeviceId = Opt_Reman.SenderId;
                        this.DBm = Opt_Reman.DBm;
                        this.SendWithDelay = Opt_Reman.SendWithDelay;
                        this.Rorg = "SYS_EX";

                        // Function number is two bytes, high byte first; for example 0x06 0x04
                        // gives 0x0604.
                        RPC_Func_Code FuncCode = (RPC_Func_Code)((RemanData.FunctionNo[0] << 8) | RemanData.FunctionNo[1]);
                        // Function codes not listed leave DataType unchanged and the telegram is
                        // still accepted.
                        switch (FuncCode)
                        {
                            case RPC_Func_Code.GET_PRODUCT_ID_RESPONSE:
                                DataType = Data_Type.GET_PRODUCT_ID_RESPONSE;
                                break;

                            case RPC_Func_Code.GET_DEVICE_CONFIGURATION_RESPONSE:
                                DataType = Data_Type.GET_DEVICE_CONFIGURATION_RESPONSE;
                                break;

                            case RPC_Func_Code.GET_LINK_TABLE_RESPONSE:
                                DataType = Data_Type.GET_LINK_TABLE_RESPONSE;
                                break;

                            case RPC_Func_Code.GET_LINK_TABLE_METADATA_RESPONSE:
                                DataType = Data_Type.GET_LINK_TABLE_METADATA_RESPONSE;
                                break;

                            case RPC_Func_Code.REMOTE_COMMISSIONING_ACKNOWLEDGE:
                                DataType = Data_Type.REMOTE_COMMISSIONING_ACKNOWLEDGE;
                                break;
                                
                        }

                        break;

                    case PacketType.RESPONSE:           //RESPONSE = 2

                        // A non-zero first data byte is a failed return code, so the response is
                        // rejected.
                        if (p.DataPayload[0] != 0) return false;

                        this.Data = p.DataPayload;

                        // The base-ID reply is told apart by a 5-byte payload with a single
                        // optional byte of value 9.
                        if (p.DataLength == GET_VERSION_RESPONSE_DATA_LENGTH) DataType = Data_Type.GET_VERSION_RESPONSE;
                        else if (p.OptionalData.Length == 1 && p.DataPayload.Length == 5 && p.OptionalData[0] == 9) DataType = Data_Type.GET_BASE_ID_RESPONSE;
                        break;

                    default:
                        return false;
                }//End Switch

                // Timestamps are only refreshed on success, so a rejected telegram keeps its
                // construction time.
                TimeStamp = System.DateTime.Now;
                // Two separate reads of DateTime.Now, so the millisecond value can differ from
                // TimeStamp.
                TimeMs = GetTimeMs(System.DateTime.Now.Millisecond);

                return true;

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//End Analyse()

        /// <summary>
        /// Gets the rorg.
        /// </summary>
        /// <param name="rorg">Byte rorg</param>
        /// <returns></returns>
        private string GetRorg(byte rorg)
        {
            // Unknown RORG bytes map to "ND" rather than failing.
            switch (rorg)
            {
                case 0xD5:
                    return "1BS";
                case 0xF6:
                    return "RPS";
                case 0xA5:
                    return "4BS";
                case 0xD2:
                    return "VLD";
                case 0xC5:
                    return "SYS_EX";
                case 0x35:
                    return "SEC_TI";
                case 0x31:
                    return "SECR";
                case 0x32:
                    return "SECD";
                case 0xD1:
                    return "MSC";
                case 0xD4:
                    return "UTE";
                case 0xA8:
                    return "ACK";
                case 0xA6:
                    return "ADT";
                case 0xD0:
                    return "SIG";
                case 0xA7:
                    return "SM_REC";
                case 0xC7:
                    return "SM_LRN_ANS";
                case 0xC6:
                    return "SM_LRN_REQ";
                default:
                    return "ND";
            }

        }//End GetRorg

        /// <summary>
        /// Gets the repeated lvl.
        /// </summary>
        /// <param name="lvl">Byte lvl</param>
        /// <returns></returns>
        private string GetRepeatedLvl(byte lvl)
        {
            switch (lvl)
            {
                case 0:
                    return "None";
                case 1:
                    return "Once";
                case 2:
                    return "Twice";
                default:
                    return "MAX";
            }
        }
        
        /// <summary>
        /// Gets the time ms.
        /// </summary>
        /// <param name="timeMs">int timeMs </param>
        /// <returns></returns>
        private string GetTimeMs(int timeMs)
        {
            // Left-pads to three digits, so 7 becomes "007" and 45 becomes "045".
            switch (timeMs.ToString().Length)
            {
                case 1:
                    return "00" + timeMs.ToString();
                case 2:
                    return "0" + timeMs.ToString();
                case 3:
                    return timeMs.ToString();
                default:
                    return timeMs.ToString();
            }
        }
        
        /// <summary>
        /// Finalizes an instance of the <see cref="T:ProComm.HAL.Telegram"/> class.
        /// </summary>
        ~Telegram()
        {
            // Reset runs only when the object is collected, so nothing else can read these values.
            DeviceId = null;
            DestinationId = null;
            Data = null;
            TimeMs = "";
            DBm = 0;
            Security = 0;
            SubTelegram = 1;
            Rorg = "";
            Status = 128;      // Default = 128 = Undefined.
            Repeated = "None";
            SendWithDelay = 0;
            DataType = Data_Type.NOT_DEFINED;
        }

        /// <summary>
        /// Teach-in fields of a 4-byte 4BS telegram; the caller checks the length before
        /// constructing it.
        /// </summary>
        public struct Learn_4BS
        {
            public const byte SIZE = 4;
            public readonly byte Rorg;     // RORG of encapsulated EEP profile
            public readonly byte Func;     // FUNC of encapsulated EEP profile
            public readonly byte Type;     // TYPE of encapsulated EEP profile
            public readonly UInt16 ManufacturerID;     // Manufacturer ID
            public readonly bool LrnType;  // false = SimpleTeach, true = ExtendedTeach
            public readonly bool EepResult; // true = EEP available, false = No EEP found
            public readonly bool LrnResult; // true = OK, FALSE = error
            public readonly bool LrnStatus;    // true = Deletion of EEP, false = Storage of EEP
            public readonly Lrn_Bit LrnBit;       // LRN bit (0 = teach-in telegram)

            public Learn_4BS(byte[] LearnTelegram)
            {
                this.Rorg = 0xA5;
                // FUNC is the top six bits of byte 0; the low two bits are the high bits of TYPE.
                this.Func = (byte)(LearnTelegram[0] >> 2);
                // TYPE is bits 1-0 of byte 0 above the top five bits of byte 1, as the sender
                // packs FUNC<<2|TYPE>>5 and TYPE<<3; for example 0x02, 0x08 gives TYPE 0x41.
                this.Type = (byte)((LearnTelegram[1] >> 3) | ((LearnTelegram[0] & 0x03) << 5));
                // The 11-bit manufacturer ID is the low three bits of byte 1 above byte 2.
                this.ManufacturerID = (ushort)(LearnTelegram[2] | ((LearnTelegram[1] & 0x07) << 8));
                this.LrnType = Convert.ToBoolean((LearnTelegram[3] & 0x80) >> 7);
                this.EepResult = Convert.ToBoolean((LearnTelegram[3] & 0x40) >> 6);
                this.LrnResult = Convert.ToBoolean((LearnTelegram[3] & 0x20) >> 5);
                this.LrnStatus = Convert.ToBoolean((LearnTelegram[3] & 0x10) >> 4);
                this.LrnBit = (Lrn_Bit)((LearnTelegram[3] & 0x08) >> 3);

            }
        }

        /// <summary>
        /// Données d'un détecteur PIR.
        /// </summary>
        public struct Data_PirDesk
        {
            public const byte SIZE = 4;
            public readonly byte Voltage;      // Tension.
            public readonly byte Status;       // Statut.
            public readonly Lrn_Bit LrnBit;       // LRN bit
            public readonly bool SVA;          // Always SVA = 1, for Spontaneous Value Assignment

            /// <summary>
            /// Expects at least 4 bytes; byte 1 is not read.
            /// </summary>
            public Data_PirDesk(byte[] dataTelegram)
            {

                this.Voltage = dataTelegram[0];
                this.Status = dataTelegram[2];
                this.LrnBit = (Lrn_Bit)((dataTelegram[3] & 0x08) >> 3);
                this.SVA = Convert.ToBoolean(dataTelegram[3] & 0x01);
            }
        }

        /// <summary>
        /// Données d'une requête d'apprentissage universel (UTE).
        /// </summary>
        public struct DataUTE_Query
        {
            public const byte SIZE = 7;           // 7 OCTETS DataUTE_Query.

            public readonly DirectionSens Direction; //Direction of communication
            public readonly bool NoResponseExpected; //False:   Responses are expected if Command is set to Query or UTE demand + Bidirectional is activated 
                                              //True:    No response is expected.
            public readonly TeachInRequest TeachRequest;
            public readonly Command_UTE Command;
            public readonly byte Channel;
            public readonly UInt16 ManufacturerID;
            public readonly byte Type;
            public readonly byte Func;
            public readonly byte Rorg;

            /// <summary>
            /// Expects exactly SIZE bytes; the caller checks this before constructing it.
            /// </summary>
            public DataUTE_Query(byte[] dataTelegram)
            {
                this.Direction = (DirectionSens)((dataTelegram[0] & 0x80) >> 7);
                this.NoResponseExpected = Convert.ToBoolean((dataTelegram[0] & 0x40) >> 6);
                this.TeachRequest = (TeachInRequest)((dataTelegram[0] & 0x30) >> 4);
                // The low nibble can hold values beyond QUERY and RESPONSE, and the cast keeps
                // them as undefined enum values.
                this.Command = (Command_UTE)(dataTelegram[0] & 0x0F);
                this.Channel = dataTelegram[1];

                // Manufacturer ID is read low byte first here (byte 2 low, byte 3 high), the
                // opposite of the 4BS order.
                this.ManufacturerID = (UInt16)((dataTelegram[3] << 8) | dataTelegram[2]);
                this.Type = dataTelegram[4];
                this.Func = dataTelegram[5];
                this.Rorg = dataTelegram[6];

            }
        }


        public enum RequestAccepted
        {
            NOT_ACCEPTED,
            TEACH_SUCCESS,
            DELETION_SUCCESS,
            NOT_SUPPORTED,
        }

        public enum Lrn_Bit
        {
            TEACH,
            DATA
        }

        public enum Command_UTE
        {
            QUERY,
            RESPONSE
        }

        public enum DirectionSens
        {
            UNIDIRECTIONAL,
            BIDIRECTIONAL,
        }

        public enum TeachInRequest
        {
            REQUEST,
            DELETION,
            NOT_SPECIFIED,
            NOT_USED,
        }
    }//End clas Telegram

}//End NS
