/*
 * Main window of the tool: it loads the unlock code and device definitions, then finds a serial
 * gateway and forwards everything it receives to the form's own handlers. On load the last listed
 * port is opened and CheckBaseId probes the ports from last to first, sending a base ID request to
 * each and dropping any that does not answer within 150 ms. The first surviving port becomes the
 * working port, gets connect and disconnect handlers, and receives the chip version request. Port
 * and settings events are marshalled with BeginInvoke, so label updates and state changes run on
 * the form's thread. The many flags and counters below carry the state of multi-step operations
 * between those handlers and the timers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using MetroFramework;
using ProComm.HAL;
using ProComm.DDF;
using ProComm.API;
using ProComm.Reman;
using ProComm.LOG2;
using MetroFramework.Forms;

namespace ProComm
{
    /// <summary>
    /// Form which shows all device's parameters
    /// </summary>
    public partial class Form1 : MetroForm
    {

        /// <summary>
        /// Builds the controls, then fills the unlock code and the device definition list before
        /// the form is shown.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            // BitConverter produces the setting's bytes in the machine's byte order; the result
            // replaces the field's default array, so that default is never the value in use after
            // construction.
            UnlockCode = BitConverter.GetBytes(Properties.Settings.Default.UnlockCode);
            // The parsed list replaces the empty list from the field initializer.
            Devices = ParseConfig.Parse();
        }


        private MetroFramework.Controls.MetroComboBox protocolBox;
        private MetroFramework.Controls.MetroComboBox deviceTypeBox;
        private MetroFramework.Controls.MetroComboBox addDeviceBox;
        private MetroFramework.Controls.MetroComboBox toolsBox;
        private MetroFramework.Controls.MetroButton clearBtn;
        private MetroFramework.Controls.MetroButton actionBtn;
        private MetroFramework.Controls.MetroGrid metroGrid1;
        private MetroFramework.Controls.MetroButton setDeviceBtn;
        private MetroFramework.Controls.MetroButton refreshBtn;
        private MetroFramework.Controls.MetroButton importExportBtn;
        private MetroFramework.Controls.MetroLabel bottomBarLabel;
        private MetroFramework.Controls.MetroPanel metroPanelParameters;
        private MetroFramework.Controls.MetroPanel metroPanel1;
        private MetroFramework.Controls.MetroButton findDeviceBtn;
        private MetroFramework.Controls.MetroPanel metroPanel2;
        private MetroFramework.Controls.MetroLabel statusArea_Label;
        private MetroFramework.Controls.MetroPanel metroPanel3;
        private System.Windows.Forms.ToolTip toolTip1;
        private MetroFramework.Controls.MetroLabel notifyUserLabel;
        private System.Windows.Forms.Timer addByLearnTimer;
        private MetroFramework.Controls.MetroPanel metroPanel4;
        private MetroFramework.Controls.MetroButton cancelTimer;
        private MetroFramework.Controls.MetroLabel deviceInfoLabel;
        private System.Windows.Forms.Timer remoteLearn_timer;
        private System.Windows.Forms.Button deviceConfigurationBtn;
        private System.Windows.Forms.Button remoteLearnBtn;
        private System.Windows.Forms.Button outboundBtn;
        private System.Windows.Forms.Button inboundBtn;
        private MetroFramework.Controls.MetroButton settingsBtn;
        private System.Windows.Forms.Panel mPanelOutbound;
        private MetroFramework.Controls.MetroCheckBox selectAllCheck;
        private MetroFramework.Controls.MetroLabel metroLabel7;
        private MetroFramework.Controls.MetroLabel metroLabel6;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        private System.Windows.Forms.Panel mPanelDeviceConfiguration;
        private System.Windows.Forms.Panel mPanelRemoteLearn;
        private MetroFramework.Controls.MetroButton receiveRemoteLearnBtn;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        private System.Windows.Forms.Panel mPanelInbound;
        private MetroFramework.Controls.MetroCheckBox selectAll;
        private MetroFramework.Controls.MetroLabel metroLabel11;
        private MetroFramework.Controls.MetroLabel metroLabel12;
        private MetroFramework.Controls.MetroLabel metroLabel13;
        private System.Windows.Forms.Timer waitingSignalTimer;
        private MetroFramework.Controls.MetroLabel deviceParameter_Label;
        private MetroFramework.Controls.MetroLabel deviceList_Label;
        private System.Windows.Forms.Timer findTimer;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn DateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn DBm;
        private System.Windows.Forms.DataGridViewTextBoxColumn Security;
        private System.Windows.Forms.DataGridViewTextBoxColumn SubTel;
        private System.Windows.Forms.DataGridViewTextBoxColumn RORG;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Repeated;
        private MetroFramework.Controls.MetroProgressBar progressBarParameter;
        private MetroFramework.Controls.MetroProgressBar progressBarInbound;
        private System.Windows.Forms.Label timeLabel;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;

        private List<ProComm.DDF.DeviceStuct> Devices = new List<ProComm.DDF.DeviceStuct>();
        private ProComm.HAL.SerialPortCommunication serialPort = null;
        private const byte STEP = 90;
        private const int FIND_TIME_S = 10;
        private const int ADD_TIME_S = 60;
        private const int WAITING_SIGNAL_TIME_S = 30;
        private const int ACTION_TIME_MS = 2000;
        private const int DEFAULT_LINK_TABLE_ENTRY = 32;
        private const int MAX_LINK_ENTRY = 60;
        private const int OPEN_REMAN = 9;
        private const int MAX_GET_PARAMETER = 8;
        private const int MAX_GET_INBOUND = 5;
        private const int MAX_SET_INBOUND = 10;
        private const string DEFAULT_STATUS_AREA = @"Device Status Area";

        /// <summary>
        /// Replaced in the constructor and later by UnlockCodeChanged.
        /// </summary>
        private byte[] UnlockCode = new byte[4];

        /// <summary>
        /// ESP3 common command CO_RD_VERSION (03); its answer carries the gateway's chip ID.
        /// </summary>
        private static readonly byte[] GET_CHIP_VERSION = new byte[] { 0x55, 0x00, 0x01, 0x00, 0x05, 0x70, 0x03, 0x09 };
        /// <summary>
        /// ChipId until the gateway has answered GET_CHIP_VERSION.
        /// </summary>
        private static readonly byte[] ChipIdNotSet = new byte[4];

        /// <summary>
        /// List of devices' ID
        /// </summary>
        private List<string> DeviceIdList = new List<string>();
        /// <summary>
        /// List of products' ID
        /// </summary>
        private List<ProductId_Struct> ProductIdList = new List<ProductId_Struct>();
        /// <summary>
        /// List of link tables
        /// </summary>
        private List<LinkTable_Struct> LinkTableList = new List<LinkTable_Struct>();

        private List<Set_LinkTable_struct> entries = new List<Set_LinkTable_struct>();
        private List<Set_Parameter_struct> parameters = new List<Set_Parameter_struct>();
        /// <summary>
        /// Stays null until a product ID is stored.
        /// </summary>
        private byte[] CurrentProductId = null;
        /// <summary>
        /// Starts as four zero bytes.
        /// </summary>
        private byte[] ChipId = new byte[4];
        /// <summary>
        /// Null until Form1_Load fills it; CheckBaseId removes every port that fails or does not
        /// answer, so after probing it holds only answering ports.
        /// </summary>
        private List<string> portsList = null;
        private bool deviceIsAddedInLearn = false;
        private bool deviceIsFound = false;
        private bool IsSetDevice = false;
        private bool IsGetDevice = false;
        private bool ActionState = false;
        private bool unlockIsDone = false;
        private bool metadataIsReceived = false;
        private bool waitingSignalEnabled = false;
        private bool AddByIdState = false;
        private byte[] AddByIdDevice = null;
        private bool IsParametersSet = false;
        private byte InboundSet = 0;
        private int waitingTime = 0;
        private int ParametersCount = 0;
        private int ParameterReceived = 0;
        private byte InboundReceived = 0;
        private byte InboundsCount = 0;
        private int previousIndex = -1;
        /// <summary>
        /// Cleared right after a base ID request is written and read 150 ms later; a port is kept
        /// only if the flag is true by then.
        /// </summary>
        private bool IsCheckBaseId;
        private bool RemoteState;
        private List<byte> availableParameters = new List<byte>();

        /// <summary>
        /// Styles the grid, lists the ports and starts probing; CheckBaseId is async void, so this
        /// handler goes on without waiting for the probe to finish.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                LogHelper.StoreLog("ProComm application start");
                this.metroGrid1.GridColor = Color.Black;
                this.metroGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.metroGrid1.CellBorderStyle = DataGridViewCellBorderStyle.Single;
                this.metroGrid1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                this.metroGrid1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                this.portsList = SerialPortCommunication.GetPortNames();

                if (this.portsList.Count > 0)
                {
                    // Probing starts at the last index and walks down, so removing the current
                    // entry never shifts the indices still to be probed.
                    var i = this.portsList.Count - 1;
                    var portName = this.portsList[i].ToString();
                    this.serialPort = new SerialPortCommunication(portName, true);
                    // Subscribed before probing so that answers to the base ID requests reach
                    // GetDataReceived while ports are being tested.
                    this.serialPort.OnDeviceDataArrayReceived += SerialPort_DataReceived;
                    CheckBaseId(i);
                }
                this.protocolBox.SelectedIndex = 0;
                this.timeLabel.Text = "";
                // Posted with BeginInvoke so the panels are hidden only after the load handler has
                // returned and queued messages have run.
                this.BeginInvoke((MethodInvoker)(() => HideAllPanelsInParameters()));
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
                // The error is logged before it is thrown again, so a failed load is recorded even
                // though the form does not catch it.
                throw ex;
            }
        }

        /// <summary>
        /// Check the BASE ID for each connected dongle (forEach)
        /// </summary>
        /// <param name="index"></param>
        private async void CheckBaseId(int index)
        {
            // Returns at once if no ports remain or the port object is already disposed and null.
            if (this.portsList.Count == 0)
                return;

            if (this.serialPort == null)
                return;
            try
            {
                var portName = this.portsList[index].ToString();

                // Each probe closes the port at its end, so every recursive step reopens it under
                // the next name.
                if (!this.serialPort.IsOpened())
                {
                    this.serialPort.PortName = portName;
                    this.serialPort.Open();
                }
                this.serialPort.WriteDataBytes(Common.GET_BASE_ID);
                // Cleared after the write, then checked after the delay; the await gives the UI
                // thread time to run the queued receive handler.
                this.IsCheckBaseId = false;
                await Task.Delay(150);
                this.serialPort.Close();
                if (!this.IsCheckBaseId)
                {
                    this.portsList.Remove(this.portsList[index]);
                }

                // Example with ports A, B, C: the first call probes C at index 2, then B at 1,
                // then A at 0, and only the call at index 0 picks the working port from what
                // remains.
                if (index > 0)
                {
                    // Each recursive call starts only after the previous probe's delay and close,
                    // so probes never overlap on the one port object.
                    CheckBaseId(--index);
                }
                else
                {
                    if (this.portsList.Count > 0)
                    {
                        portName = this.portsList[0].ToString();
                        // Closed first so that the name changes on a closed port, as in the
                        // probing branch.
                        if (this.serialPort.IsOpened())
                            this.serialPort.Close();
                        this.serialPort.PortName = portName;
                        this.serialPort.Open();
                        // Connect and disconnect handlers are added only here, after probing, so
                        // the open and close calls made while probing raise none of these events.
                        this.serialPort.OnDeviceDisconnected += SerialPort_Disconnected;
                        this.serialPort.OnDeviceConnected += SerialPort_Connected;
                        this.bottomBarLabel.Text = "Connected to " + portName + " USB DORVELIO";
                        // The chip version request goes out only after the working port is open.
                        GetChipId();
                    }
                    else
                    {
                        // No port answered: the receive handler is removed and the port object
                        // released, leaving serialPort null.
                        this.serialPort.OnDeviceDataArrayReceived -= SerialPort_DataReceived;
                        this.serialPort.Dispose();
                        this.serialPort = null;
                    }
                }
            }
            catch
            {
                // A port that fails during probing is dropped like one that did not answer and the
                // walk goes on, so only probed ports can become the working port and a further
                // failure is caught by the next call.
                this.portsList.Remove(this.portsList[index]);
                // Example: if A fails at index 0 in the list A, B, removal leaves B at index 0 and
                // the next call probes index 0 again, which is now B.
                if (this.portsList.Count > 0)
                {
                    CheckBaseId(index > 0 ? index - 1 : 0);
                }
                else
                {
                    this.serialPort.OnDeviceDataArrayReceived -= SerialPort_DataReceived;
                    this.serialPort.Dispose();
                    this.serialPort = null;
                }
            }
        }

        /// <summary>
        /// Eventer that occurs when serial port is disconnected
        /// </summary>
        /// <param name="portName"></param>
        private void SerialPort_Disconnected(string portName)
        {
            // Forwards to the form's thread so the label change is made on the thread that owns
            // the controls.
            this.BeginInvoke((MethodInvoker)(() => Disconnected(portName)));
        }

        /// <summary>
        /// Disconnected actions
        /// </summary>
        /// <param name="portName"></param>
        private void Disconnected(string portName)
        {
            // Only logs and updates the label; the port object and its handlers stay in place for
            // a later reconnection.
            LogHelper.StoreLog("Serial port disconnected from " + portName);
            this.bottomBarLabel.Text = "Disconnected";
        }

        /// <summary>
        /// Eventer that occurs when serial port is connected
        /// </summary>
        /// <param name="portName"></param>
        private void SerialPort_Connected(string portName)
        {
            this.BeginInvoke((MethodInvoker)(() => Connected(portName)));
        }

        /// <summary>
        /// Connected actions
        /// </summary>
        /// <param name="portName"></param>
        private void Connected(string portName)
        {
            LogHelper.StoreLog("Serial port connected to " + portName);
            this.bottomBarLabel.Text = "Connected to " + portName + " USB DORVELIO";
            // The chip version request is sent again on each reconnection, not only at startup.
            GetChipId();
        }

        /// <summary>
        /// Eventer that occurs when unlock code is changed
        /// </summary>
        /// <param name="newCode"></param>
        private void UnlockCode_Changed(byte[] newCode)
        {

            // Marshalled to the form's thread like the port events.
            this.BeginInvoke((MethodInvoker)(() => UnlockCodeChanged(newCode)));
        }

        /// <summary>
        /// Unlock code change actions
        /// </summary>
        /// <param name="newCode"></param>
        private void UnlockCodeChanged(byte[] newCode)
        {
            LogHelper.StoreLog("Unlock Code Changed");
            // The field now refers to the array passed in, not to a copy of it.
            this.UnlockCode = newCode;

        }

        /// <summary>
        /// Eventer that occurs when serial port is connected after settings
        /// </summary>
        /// <param name="settingsPort"></param>
        private void SerialPort_SettingsConnected(SerialPortCommunication settingsPort)
        {
            // Runs SettingsConnected on the form's thread.
            this.BeginInvoke((MethodInvoker)(() => SettingsConnected(settingsPort)));
        }

        /// <summary>
        /// Settings connected actions
        /// </summary>
        /// <param name="settingsPort"></param>
        private void SettingsConnected(SerialPortCommunication settingsPort)
        {
            try
            {
                // The port handed over by the settings path becomes the working port, and its
                // handlers are attached here because it was not probed by CheckBaseId.
                this.serialPort = settingsPort;
                LogHelper.StoreLog("Serial port connected to " + this.serialPort.PortName);
                this.serialPort.OnDeviceDataArrayReceived += SerialPort_DataReceived;
                this.serialPort.OnDeviceDisconnected += SerialPort_Disconnected;
                this.serialPort.OnDeviceConnected += SerialPort_Connected;
                this.bottomBarLabel.Text = "Connected to " + this.serialPort.PortName + " USB DORVELIO";

                GetChipId();
            }
            catch (Exception ex)
            {
                // Failures here are only logged, unlike in Form1_Load, so a bad handover leaves
                // the form running.
                LogHelper.StoreLogError(ex.Message);
            }
        }

        /// <summary>
        /// Send the chip version request
        /// </summary>
        private void GetChipId()
        {
            // Only writes the request; the reply comes back through SerialPort_DataReceived, and
            // ChipId keeps its value until then.
            this.serialPort.WriteDataBytes(GET_CHIP_VERSION);
        }

        /// <summary>
        /// Eventer that occurs when Serial port has received data
        /// </summary>
        /// <param name="dataArrayReceived"></param>
        private void SerialPort_DataReceived(byte[] dataArrayReceived)
        {
            // BeginInvoke does not block the port's caller, and each received array is queued to
            // GetDataReceived in arrival order on the form's thread.
            this.BeginInvoke((MethodInvoker)(() => GetDataReceived(dataArrayReceived)));
        }
    }
}
