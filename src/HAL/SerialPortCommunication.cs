/*
 * Owns one serial port at 57600 baud, 8N1, and turns its incoming bytes into frames that it
 * reports through events. The static methods find usable ports in the registry. The constructor
 * opens the chosen port, hooks its data, error and pin events, and can start a background loop
 * that watches the open state and pumps waiting bytes. Port_DataReceived feeds the bytes into
 * Read, a byte-at-a-time state machine whose progress lives in fields, and raises each complete
 * frame. Writes go straight to the port and raise OnDeviceDataSent, and Dispose unhooks and
 * releases the port.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Threading;
using ProComm.LOG2;

namespace ProComm.HAL
{
    public class SerialPortCommunication : IDisposable
    {
        #region Private Member
        
        private const int WM_DEVICECHANGE = 0x0219; //537
        private const int DBT_DEVICEARRIVAL = 0x8000; //32768
        private const int DBT_DEVICEREMOVEPENDING = 0x8003;//32771
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_PORT = 0x0003;
        private const int DBT_DEVTYP_PORT1 = 0x02;

        private SerialPort m_port = null;
        private BackgroundWorker m_BackgroundWorker = null;
        private const byte SER_SYNCH_CODE = 0x55;
        private const byte SER_HEADER_NR_BYTES = 4;
        /// <summary>
        /// States in frame order: sync byte, four header bytes, header CRC, data plus optional
        /// bytes, data CRC.
        /// </summary>
        private enum RECEIVE_STATE : byte
        {
            GET_SYNC_STATE = 0,
            GET_HEADER_STATE,
            CHECK_CRC8H_STATE,
            GET_DATA_STATE,
            CHECK_CRC8D_STATE
        };

        private static readonly byte[] READ_VERSION = new byte[] { 0x55, 0x00, 0x01, 0x00, 0x05, 0x67, 0x03, 0x09 };
        private byte[] Inputbuffer = new byte[255];
        private int InputbufferOffset = 0;
        /// <summary>
        /// The background loop flips this on each change of the open state, so each change raises
        /// its event once. It starts false, so a port that is open from the start raises no
        /// connected event.
        /// </summary>
        public bool isPortDisconnected = false;
        private bool ongoingPacket = false;
        /// <summary>
        /// Collects the raw bytes of the frame being parsed, starting at its sync byte; Read
        /// returns its contents once the data CRC matches.
        /// </summary>
        private ByteBuffer _byteBuffer = new ByteBuffer(255);
        private DateTime receiveTime = DateTime.Now;
        /// <summary>
        /// Holds the header, type, data and optional bytes of the frame in progress. Its arrays are
        /// replaced for each frame that passes the header CRC.
        /// </summary>
        private PacketESP3 pPacket = new PacketESP3();
        /// <summary>
        /// Parser state shared by every Read call: the current state, the running CRC of the
        /// section being read, and the number of bytes read in that section.
        /// </summary>
        private RECEIVE_STATE u8State = RECEIVE_STATE.GET_SYNC_STATE;
        private Byte u8CRC = 0;
        private int dwCount = 0;
        public delegate void DeviceConnected(string SerialPortName);
        public event DeviceConnected OnDeviceConnected;

        public delegate void DeviceDataArrayReceived(byte[] dataArrayReceived);
        public event DeviceDataArrayReceived OnDeviceDataArrayReceived;

        public delegate void DeviceDataErrorReceived(string deviceDataError);
        public event DeviceDataErrorReceived OnDeviceDataErrorReceived;

        public delegate void DeviceDataSent(string dataFrameSent);
        public event DeviceDataSent OnDeviceDataSent;

        public delegate void DeviceDisconnected(string SerialPortName);
        public event DeviceDisconnected OnDeviceDisconnected;

        public delegate void SerialPortPinChanged(string SerialPortName);
        public event SerialPortPinChanged OnSerialPortPinChanged;

        #endregion
        #region Static Method
        /// <summary>
        /// Keeps only the SERIALCOMM port names that GetIdFromSerialPort matches to an ID and that
        /// open at 57600 baud. The test port is disposed at once, so the caller can open it. When
        /// the key is missing or no port qualifies, the result is an empty list rather than null.
        /// </summary>
        public static List<string> GetPortNames()
        {
            RegistryKey localMachine = null;
            RegistryKey serialComm = null;
            string portName = null;
            List<string> listPort = null;

            // Read access is asserted for the scan and reverted in the finally block, even when
            // the scan throws.
            RegistryPermission permission = new RegistryPermission(RegistryPermissionAccess.Read, @"HKEY_LOCAL_MACHINE\HARDWARE\DEVICEMAP\SERIALCOMM");
            permission.Assert();

            try
            {
                localMachine = Registry.LocalMachine;
                serialComm = localMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM", false);

                if (serialComm != null)
                {
                    listPort = new List<string>();
                    for (int i = 0; i < serialComm.GetValueNames().Length; i++)
                    {
                        portName = (string)serialComm.GetValue(serialComm.GetValueNames()[i]);

                        if (string.IsNullOrEmpty(GetIdFromSerialPort(portName)))
                        {
                        }
                        else
                        {
                            SerialPort serialPort = new SerialPort(portName, 57600, Parity.None, 8, StopBits.One);
                            try
                            {
                                serialPort.Open();
                                serialPort.Dispose();
                            }
                            catch 
                            {
                                // A port that fails to open, for example because another program
                                // holds it, is left out.
                                continue; 
                            }

                            listPort.Add(portName);
                        }
                    }
                }
            }
            finally
            {
                if (localMachine != null)
                    localMachine.Close();

                if (serialComm != null)
                    serialComm.Close();

                RegistryPermission.RevertAssert();
            }

            if (listPort == null)
                listPort = new List<string>();

            return listPort;
        }

        /// <summary>
        /// Searches the FTDIBUS device entries for the one whose PortName equals comPort, then
        /// extracts an ID from that entry's key name. It returns an empty string when the key is
        /// absent, when no entry matches, or when the name fails the pattern; registry errors are
        /// rethrown.
        /// </summary>
        public static string GetIdFromSerialPort(string comPort)
        {
            string Id = string.Empty;

            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Enum\FTDIBUS");
                if (rk == null)
                    return Id;
                string[] list = rk.GetSubKeyNames();

                foreach (string s in list)
                {
                    // Only instance 0000 of each device is checked.
                    RegistryKey rkDevice = rk.OpenSubKey(s + @"\0000\Device Parameters", false);
                    if (rkDevice == null)
                        continue;
                    string value = (string)rkDevice.GetValue("PortName", string.Empty);
                    rkDevice.Close();

                    if (value == comPort)
                    {
                        // The ID is the run of digits and capital letters after a digits-only PID_
                        // part and a plus sign, so a key name ending PID_1+XYZ9 yields XYZ9.
                        Regex rgx = new Regex(@"PID_[0-9]*\+([0-9A-Z]*)");
                        Match mt = rgx.Match(s);

                        if (mt.Success)
                        {
                            Id = mt.Groups[1].Value;
                            // An ID longer than two characters gets its last character replaced by
                            // A, so XYZ9 becomes XYZA; a two-character ID is kept as it is.
                            if ((Id.Length - 1) > 1)
                                Id = Id.Substring(0, Id.Length - 1) + "A";
                            break;
                        }
                    }
                }

                rk.Close();
            }
            catch(Exception e)
            {
                throw (e);
            }
            
            return Id;
        }
        #endregion
        #region Properties  
        /// <summary>
        /// After Dispose, m_port is null and both accessors throw. SerialPort also refuses a new
        /// name while the port is open.
        /// </summary>
        public string PortName
        {
            get { return m_port.PortName; }
            set { m_port.PortName = value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Opens the port at once, and opening failures such as a missing or busy port reach the
        /// caller. Handlers are attached only after a successful open, and the background loop
        /// starts only when isPortCheckTimerNeedtoAdd is true.
        /// </summary>
        public SerialPortCommunication(string PortName, bool isPortCheckTimerNeedtoAdd)
        {
            try
            {
                m_port = new SerialPort(PortName, 57600, Parity.None, 8, StopBits.One);

                //Setting property
                m_port.DtrEnable = true;
                m_port.RtsEnable = true;
                // Room for 12000 unread bytes in the driver buffer between reads.
                m_port.ReadBufferSize = 12000;
                // With a 150 ms read timeout, ReadByte in Read throws once no byte arrives in that
                // time, and that is how Read stops after the last waiting byte.
                m_port.ReadTimeout = 150;
                // Code page 28591 is ISO-8859-1, so each character from 0 to 255 in a string
                // passed to WriteDataFrame goes out as one byte of the same value.
                m_port.Encoding = Encoding.GetEncoding(28591);
                m_port.WriteTimeout = 150;

                m_port.Open();

                if (m_port.IsOpen)
                {
                    m_port.DataReceived += new SerialDataReceivedEventHandler(Port_DataReceived);
                    m_port.ErrorReceived += new SerialErrorReceivedEventHandler(Port_ErrorReceived);
                    m_port.PinChanged += new SerialPinChangedEventHandler(Port_PinChanged);

                    if (isPortCheckTimerNeedtoAdd == true)
                    {
                        m_BackgroundWorker = new BackgroundWorker();
                        m_BackgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
                        m_BackgroundWorker.RunWorkerAsync();
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (UnauthorizedAccessException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        /// <summary>
        /// Loops until m_port becomes null, which Dispose does. On each pass it raises
        /// OnDeviceConnected or OnDeviceDisconnected once per change of the open state and passes
        /// waiting bytes to Port_DataReceived. Each exception is swallowed, so the loop keeps
        /// running.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
             while (true)
             {
                    try
                    {
                        if (m_BackgroundWorker == null)
                        {
                            m_BackgroundWorker.Dispose();
                            return;
                        }

                        if (m_port != null)
                        {
                            if (m_port.IsOpen == true)
                            {
                                if (isPortDisconnected == true)
                                {
                                    isPortDisconnected = false;
                                    OnDeviceConnected?.Invoke(m_port.PortName);
                                }
                                // Mono raises no DataReceived event, so the waiting bytes are handed on from here.
                                if (m_port.BytesToRead > 0)
                                    Port_DataReceived(m_port, null);
                            }
                            else
                            {
                                if (isPortDisconnected == false)
                                {
                                    isPortDisconnected = true;
                                    OnDeviceDisconnected?.Invoke(m_port.PortName);
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    catch
                    {
                    }
            }
        }

        /// <summary>
        /// Forwards any pin change as the port name alone; which pin changed is not passed on.
        /// </summary>
        private void Port_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            try
            {
                OnSerialPortPinChanged?.Invoke(m_port.PortName);
            }
            catch(Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Takes the same lock as Port_DataReceived, so an error report never interleaves with
        /// frame parsing. An exception while reporting is itself sent as an error text starting
        /// with Exception.
        /// </summary>
        private void Port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            try
            {
                lock (this)
                {
                    SerialPort serialPort = ((SerialPort)sender);
                    if (serialPort.IsOpen == true)
                    {
                        // Hands on the kind of error; the waiting bytes stay for the frame parser.
                        string deviceDataError = e.EventType.ToString();
                        OnDeviceDataErrorReceived?.Invoke(deviceDataError);
                    }
                }
            }
            catch (Exception ex)
            {
                OnDeviceDataErrorReceived?.Invoke("Exception " + ex.Message);
            }
        }

        /// <summary>
        /// Both the port's event thread and the background loop call this method, and the lock on
        /// this instance keeps them from driving the shared parser fields at the same time. Each
        /// Read returns at most one frame, so the loop calls it again while bytes wait and raises
        /// OnDeviceDataArrayReceived for each frame.
        /// </summary>
        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                lock (this)
                {
                    // The port comes from sender, so the background loop passes m_port and null
                    // arguments.
                    SerialPort serialPort = ((SerialPort)sender);

                    // Several frames may arrive in one burst; each is read before returning.
                    while (serialPort.IsOpen == true && serialPort.BytesToRead > 0)
                    {
                        if (serialPort.BytesToRead == 0) return;

                        InputbufferOffset += serialPort.BytesToRead;

                        Byte[] Data = Read(serialPort);

                        if (Data != null)
                        {
                            OnDeviceDataArrayReceived?.Invoke(Data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Not rethrown: on the serial event thread nothing would catch it.
                if (OnDeviceDataArrayReceived != null)
                    LogHelper.StoreLogError(ex.Message);
            }
        }

        /// <summary>
        /// Parser state is kept in fields, so a frame split over several DataReceived events is
        /// finished on a later call. Returns the first valid frame and leaves any bytes after it
        /// unread until the next call.
        /// </summary>
        public byte[] Read(SerialPort comPort)
        {
            try
            {
                int i;

                // ReadByte blocks until a byte arrives. If ReadTimeout passes first it throws
                // TimeoutException, and the empty catch turns that into a null return with the
                // partial frame kept in the fields.
                while ((i = comPort.ReadByte()) != -1)
                {
                    byte singleData = (byte)i;

                    // A full 255-byte raw buffer throws away the partial frame and stops this
                    // read; the parser waits for the next sync byte.
                    if (_byteBuffer.GetLength() == _byteBuffer.max)
                    {
                        _byteBuffer.Reset();
                        u8State = RECEIVE_STATE.GET_SYNC_STATE;
                        break;
                    }
                    // Every byte is recorded, including noise before a sync byte; the sync state
                    // discards that noise when 0x55 arrives.
                    _byteBuffer.Add(singleData);

                    switch (u8State)
                    {
                        case RECEIVE_STATE.GET_SYNC_STATE:
                            // A 0x55 starts a new frame: the raw buffer restarts with the sync
                            // byte, and the header count and CRC are cleared. A 0x55 inside data
                            // never restarts a frame, because sync is looked for only in this
                            // state.
                            if (singleData == SER_SYNCH_CODE) // synch byte
                            {
                                u8State = RECEIVE_STATE.GET_HEADER_STATE;
                                dwCount = 0;
                                u8CRC = 0;

                                _byteBuffer.Reset();
                                _byteBuffer.Add(SER_SYNCH_CODE);
                            }
                            break;
                        case RECEIVE_STATE.GET_HEADER_STATE:
                            // Header bytes in order: data length high byte, data length low byte,
                            // optional length, packet type.
                            pPacket.Header[dwCount++] = singleData;

                            // The header CRC covers these four bytes only, not the sync byte.
                            u8CRC = CRC8.proc_crc8(u8CRC, (byte)singleData);

                            if (dwCount == SER_HEADER_NR_BYTES)
                            {
                                u8State = RECEIVE_STATE.CHECK_CRC8H_STATE;
                            }
                            break;
                        case RECEIVE_STATE.CHECK_CRC8H_STATE:
                            // On a mismatch the parser looks for 0x55 from the next byte onward;
                            // the header bytes already read are not searched again.
                            if (u8CRC != singleData)
                            {
                                u8State = RECEIVE_STATE.GET_SYNC_STATE;
                            }
                            else
                            {
                                // Example: header 00 0A 07 01 gives 10 data bytes and 7 optional
                                // bytes, so 17 bytes come before the data CRC and the whole frame
                                // is 24 bytes.
                                int dataLen = pPacket.Header[0] << 8 | pPacket.Header[1];
                                int optLen = pPacket.Header[2];

                                // A frame with no data bytes is dropped even when its header CRC
                                // is correct.
                                if (dataLen <= 0)
                                {
                                    u8State = RECEIVE_STATE.GET_SYNC_STATE;
                                }
                                else
                                {
                                    pPacket.Type = pPacket.Header[3];
                                    pPacket.Data = new byte[dataLen];
                                    pPacket.OptionalData = new byte[optLen];
                                    u8State = RECEIVE_STATE.GET_DATA_STATE;
                                    dwCount = 0;
                                    // The CRC restarts, so the data CRC covers only the data and
                                    // optional bytes.
                                    u8CRC = 0;
                                }
                            }
                            break;
                        case RECEIVE_STATE.GET_DATA_STATE:
                            if (dwCount < pPacket.Data.Length + pPacket.OptionalData.Length)
                            {
                                // The first dataLen bytes fill Data and the rest fill
                                // OptionalData; with 10 data bytes, count 10 lands in
                                // OptionalData[0].
                                if (dwCount >= pPacket.Data.Length)
                                    pPacket.OptionalData[dwCount - pPacket.Data.Length] = singleData;
                                else
                                    pPacket.Data[dwCount] = singleData;
                                u8CRC = CRC8.proc_crc8(u8CRC, singleData);
                            }

                            // Once the last data or optional byte is stored, the next byte is
                            // taken as the data CRC.
                            if (++dwCount == pPacket.Data.Length + pPacket.OptionalData.Length)
                            {
                                u8State = RECEIVE_STATE.CHECK_CRC8D_STATE;
                            }
                            break;
                        case RECEIVE_STATE.CHECK_CRC8D_STATE:
                            // The state goes back to sync before the check, so a bad data CRC
                            // drops the frame and the next byte is scanned for 0x55.
                            u8State = RECEIVE_STATE.GET_SYNC_STATE;
                            if (u8CRC == singleData)
                            {
                                // The returned bytes cover the whole frame, from the sync byte
                                // through the data CRC.
                                return _byteBuffer.GetBuffer();
                            }
                            break;
                        default:
                            u8State = RECEIVE_STATE.GET_SYNC_STATE;
                            break;
                    }

                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Set the baudrate to serial port.
        /// </summary>
        /// <param name="BaudRate">Baudrate.</param>
        public bool SetBaudRate(int BaudRate)
        {
            // Returns true only when the port is open and accepts the rate. A closed port raises
            // OnDeviceDisconnected, a disposed port returns false without an event, and a rejected
            // rate returns false through the catch.
            bool sStatus = false;
            try
            {
                if (m_port != null)
                {
                    if (m_port.IsOpen == true)
                    {
                        m_port.BaudRate = BaudRate;
                        sStatus = true;
                    }
                    else
                    {
                        OnDeviceDisconnected?.Invoke(m_port.PortName);
                    }
                }
            }
            catch (Exception)
            {
                sStatus = false;
            }
            return sStatus;
        }

        /// <summary>
        /// write data to serial port.
        /// </summary>
        /// <param name="inputDataFrame">data frame to send to serial port.</param>
        /// <param name="noOfTimes">no. of times the dataframe has to be send.</param>
        /// <returns>Returns true for success.</returns>
        public bool WriteDataFrame(string inputDataFrame, int noOfTimes)
        {
            // Writes the frame noOfTimes times in a row and raises OnDeviceDataSent after each
            // write. A zero or negative count writes nothing but still returns true on an open
            // port. Unlike the single-write overload, write failures are rethrown.
            bool isSuccess = false;
            try
            {
                if (m_port != null)
                {
                    if (m_port.IsOpen == true)
                    {
                        for (int i = 0; i < noOfTimes; i++)
                        {
                            m_port.Write(inputDataFrame);
                            if (null != OnDeviceDataSent)
                                OnDeviceDataSent(inputDataFrame);
                        }
                        isSuccess = true;
                    }
                    else
                    {
                        OnDeviceDisconnected?.Invoke(m_port.PortName);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return isSuccess;
        }

        /// <summary>
        /// writes a data frame to serial port.
        /// </summary>
        /// <param name="inputDataFrame">data frame to send to serial port.</param>
        /// <returns>Returns True for success.</returns>
        public bool WriteDataFrame(string inputDataFrame)
        {
            // Write failures, including the 150 ms write timeout, come back as false. A closed
            // port raises OnDeviceDisconnected, and a disposed port just returns false.
            bool isSuccess = false;
            try
            {
                if (m_port != null)
                {
                    if (m_port.IsOpen == true)
                    {
                        m_port.Write(inputDataFrame);
                        if (null != OnDeviceDataSent)
                            OnDeviceDataSent(inputDataFrame);
                        isSuccess = true;
                    }
                    else
                    {
                        OnDeviceDisconnected?.Invoke(m_port.PortName);
                        isSuccess = false;
                    }
                }
            }
            catch (Exception)
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// write data to serial port.
        /// </summary>
        /// <param name="dataToWrite"></param>
        /// <returns>Returns True for success.</returns>
        public bool WriteDataBytes(byte[] dataToWrite)
        {
            // The sent event gets the bytes as dash-separated hex text such as 55-00-0A. A null
            // array on an open port, or a failed write, returns false.
            bool isSuccess = false;
            try
            {
                if (m_port != null)
                {
                    if (m_port.IsOpen == true)
                    {
                        m_port.Write(dataToWrite, 0, dataToWrite.Length);
                        if (null != OnDeviceDataSent)
                            OnDeviceDataSent(BitConverter.ToString(dataToWrite));
                        isSuccess = true;
                    }
                    else
                    {
                        OnDeviceDisconnected?.Invoke(m_port.PortName);
                        isSuccess = false;
                    }
                }
            }
            catch (Exception)
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// Dispose the port object.
        /// </summary>
        public void Dispose()
        {
            // Unhooks the data and error handlers before closing, then sets m_port to null. That
            // ends the background loop on its next pass and makes a second Dispose do nothing.
            // Removing through new delegates works because delegates for the same method and
            // target compare equal.
            try
            {
                if (m_port != null)
                {
                    if (m_BackgroundWorker != null)
                    {
                        m_BackgroundWorker.Dispose();
                    }

                    m_port.DataReceived -= new SerialDataReceivedEventHandler(Port_DataReceived);
                    m_port.ErrorReceived -= new SerialErrorReceivedEventHandler(Port_ErrorReceived);
                    Thread.Sleep(10);
                    m_port.Close();
                    m_port.Dispose();
                    m_port = null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Closing the port.
        /// </summary>
        public void Close()
        {
            // Keeps the port object, so Open can reopen it; a running background loop reports both
            // the close and the reopen.
            try
            {
                if (m_port != null)
                    m_port.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void Open()
        {
            try
            {
                if (m_port != null)
                    m_port.Open();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool IsOpened()
        {
            try
            {
                if (m_port != null)
                    return m_port.IsOpen;
                else
                    return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool IsCRCValid(string dataframe)
        {
            bool isValidCRC = false;
            StringBuilder builder = new StringBuilder(dataframe);
            // NUL characters are dropped before any length is taken, so NUL padding does not
            // count.
            builder = builder.Replace("\0", "");
            string frame = builder.ToString();

            int noOfBytes = 0;
            foreach (char c in frame)
            {
                ++noOfBytes;
                if (c == '*')
                {
                    break;
                }
            }

            string calCulated_CRC = string.Empty;
            string received_CRC = string.Empty;
            string actualData = string.Empty;
            // Fewer than five characters left means false.
            if (frame.Length >= 5)
            {
                actualData = frame.Substring(0, frame.Length - 5);
                if (received_CRC.Length == 3)
                {
                    received_CRC = "0" + received_CRC;
                }
                else if (received_CRC.Length == 2)
                {
                    received_CRC = "00" + received_CRC;
                }
                else if (received_CRC.Length == 1)
                {
                    received_CRC = "000" + received_CRC;
                }

                // The received CRC is the last five characters, with any trailing # characters
                // trimmed off.
                received_CRC = frame.Substring(frame.Length - 5);
                received_CRC = received_CRC.TrimEnd(new char[] { '#' });
                if (calCulated_CRC == received_CRC)
                    isValidCRC = true;
                else
                    isValidCRC = false;
            }

            return isValidCRC;
        }
    }
}
