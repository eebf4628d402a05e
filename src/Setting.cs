/*
 * Settings window with a left-hand menu that switches between six panels: serial adaptor, unlock
 * code, device description files, logging, about text and software level. On opening it either
 * shows the already open port passed in, or probes the COM ports by sending a base ID request to
 * each and waiting 100 ms, dropping ports that give no matching reply. Replies arrive through the
 * port's callback, are posted to the UI thread and reach the probe through the IsCheckBaseId flag.
 * m_serialPort and comboBoxItems are shared by the constructor, the probe, the port box click and
 * the connect buttons, and a port box click can replace both while a probe is waiting. Unlock code
 * and log level changes are written to the application settings, and the owner learns of a new
 * connection or unlock code through two events.
 */
using MetroFramework.Controls;
using MetroFramework.Forms;
using ProComm.API;
using ProComm.HAL;
using ProComm.LOG2;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ProComm
{
    public partial class Setting : MetroForm
    {
        #region Variables

        /// <summary>
        /// Passed to every LogHelper call as the source name, together with the calling method's
        /// name from reflection.
        /// </summary>
        private const string SourceCodeFile = "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Settings.cs";

        /// <summary>
        /// Holds one of three things: the open port from the caller, a temporary port used only for
        /// probing, or a port created by Connect. It is set to null when a probe finishes.
        /// </summary>
        private SerialPortCommunication m_serialPort = null;

        /// <summary>
        /// Replaced by the array given to the constructor. Save compares a new code against it.
        /// </summary>
        private byte[] m_unlockCode = new byte[4];
        /// <summary>
        /// Set from the selected DDF entry's text and passed to the UpdateDdf dialog.
        /// </summary>
        public string DdfFileName = "";
        #endregion

        #region Event handler
        public delegate void SettingsDeviceConnected(SerialPortCommunication SerialPort);
        /// <summary>
        /// Raised only when Connect creates a new port object, which is handed to the subscriber.
        /// Reopening an existing object does not raise it.
        /// </summary>
        public event SettingsDeviceConnected OnSettingsDeviceConnected;

        public delegate void SettingsUnlockChanged(byte[] newUnlockCode);
        /// <summary>
        /// Raised with the four-byte code when the default box is checked, or when Save stores a
        /// code that differs.
        /// </summary>
        public event SettingsUnlockChanged OnSettingsUnlockChanged;
        #endregion

        /// <summary>
        /// Port names bound to portsBox. The probe removes silent ports from it before binding it
        /// again.
        /// </summary>
        private List<string> comboBoxItems = new List<string>();

        /// <summary>
        /// Set by GetDataReceived when a base ID reply matches the expected default. Reset by
        /// CheckBaseId before each wait.
        /// </summary>
        private bool IsCheckBaseId = false;

        #region Constructors
        public Setting(SerialPortCommunication serialPort, byte[] unlockCode)
        {
            try
            {
                InitializeComponent();

                m_serialPort = serialPort;

                m_unlockCode = unlockCode;
                // Shows the code as eight uppercase hex digits, two per byte. For example, bytes
                // 0x12, 0x34, 0xAB, 0xCD give "1234ABCD". The array needs at least four bytes; a
                // shorter one throws, and the catch logs and rethrows the error.
                mTextBoxSettingsNewCode.Text = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", m_unlockCode[0], m_unlockCode[1], m_unlockCode[2], m_unlockCode[3]);

                // The designer already leaves the box checked, so assigning Checked raises no
                // CheckedChanged, and editing is locked here by hand. Assigning Unchecked does
                // raise the handler, which unlocks editing.
                if (m_unlockCode.SequenceEqual(Common.DefaultUnlockCode))
                {
                    mCheckBoxSettingsDfltCode.CheckState = CheckState.Checked;

                    mTextBoxSettingsNewCode.Enabled = false;
                    saveUnlockBtn.Enabled = false;
                }
                else
                {
                    mCheckBoxSettingsDfltCode.CheckState = CheckState.Unchecked;
                }

                //Com Ports
                portsBox.DataSource = null;
                // Fresh list of port names from the system.
                comboBoxItems = SerialPortCommunication.GetPortNames();
               
                // An open port from the caller is kept. Its name goes first, the box is bound to
                // that single entry because the port box stays locked while connected, and the
                // form listens for the port's connect and disconnect events.
                if (m_serialPort != null && m_serialPort.IsOpened())
                {
                    m_serialPort.OnDeviceDisconnected += SerialPort_Disconnected;
                    m_serialPort.OnDeviceConnected += SerialPort_Connected;
                    comboBoxItems.Insert(0,m_serialPort.PortName);
                    portsBox.DataSource = comboBoxItems.GetRange(0, 1);
                    ConnectionStateView(true);
                }
                else
                {
                    ConnectionStateView(false);
                    if (comboBoxItems.Count > 0)
                    {
                        // The probe starts at the last name. State false leaves the connect button
                        // as ConnectionStateView has just set it.
                        int i = comboBoxItems.Count - 1;
                        string name = comboBoxItems[i].ToString();
                        m_serialPort = new SerialPortCommunication(name, true);
                        m_serialPort.OnDeviceDataArrayReceived += SerialPort_DataReceived;
                        CheckBaseId(i, false);
                    }
                    else
                    {
                        // With no ports there is nothing to connect to.
                        connectBtn.Enabled = false;
                    }
                }



                //DDF Files
                string strWorkPath = Path.GetDirectoryName(Application.ExecutablePath);
                // DDF files are the *.xml files in Resources\DDF beside the executable. A missing
                // folder throws, and the catch logs and rethrows it.
                DirectoryInfo dirInfo = new DirectoryInfo(strWorkPath + "\\Resources\\DDF");
                FileInfo[] DDFFiles = dirInfo.GetFiles("*.xml");

                // The box is still disabled from the designer while it is bound. Any selection
                // change the binding raises is therefore ignored by the handler's Enabled check,
                // and the box is only enabled after file names are set as the display text.
                mComboBoxDdf.DataSource = DDFFiles;
                mComboBoxDdf.DisplayMember = "Name";
                mComboBoxDdf.Enabled = true;



                //Log Level
                mComboBoxLogLevel.SelectedItem = Properties.Settings.Default.LogLevel;
                

                // The form opens on the adaptor panel. Panels_hide must run first, because it
                // resets every menu button's colours.
                Panels_hide();
                mPanelAdaptor.Visible = true;
                adaptorBtn.BackColor = Color.FromArgb(100, 100, 100);
                adaptorBtn.ForeColor = Color.White;
                adaptorBtn.Focus();


            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, SourceCodeFile, MethodBase.GetCurrentMethod().Name);
                throw ex;
            }
        }

        /// <summary>
        /// Probes comboBoxItems[index], then each lower index in turn. Working downward means
        /// removing a silent port never shifts the positions still to be probed. For each port it
        /// opens the port, or closes and reopens it if it is open under another name. It then sends
        /// GET_BASE_ID and waits 100 ms for GetDataReceived to set IsCheckBaseId.
        /// </summary>
        private async void CheckBaseId(int index, bool state)
        {
            // Nothing to probe without names or a port object.
            if (comboBoxItems.Count == 0) return;
            if(m_serialPort == null) return;

            try
            {

                string portName = comboBoxItems[index].ToString();
                if (!m_serialPort.IsOpened())
                {
                    m_serialPort.PortName = portName;
                    m_serialPort.Open();
                }
                else
                {
                    if (m_serialPort.PortName != portName)
                    {
                        m_serialPort.Close();
                        m_serialPort.PortName = portName;
                        m_serialPort.Open();
                    }
                }

                m_serialPort.WriteDataBytes(Common.GET_BASE_ID);
               
                // Resetting after the write is safe. Received bytes reach GetDataReceived through
                // BeginInvoke, which can only run on this UI thread once the method yields at the
                // await below.
                IsCheckBaseId = false;
                SerialPortCommunication probingPort = m_serialPort;
                await Task.Delay(100);
                // A click on the port box during the wait released this port and started its own
                // probe, which now owns m_serialPort and the list, so this one ends here.
                if (m_serialPort != probingPort)
                    return;
                // Closed before the next name is tried, because every probe reuses the same port
                // object.
                m_serialPort.Close();

                if (!IsCheckBaseId)
                {
                    // A port with no matching reply is dropped. Remove deletes the first entry
                    // with that name.
                    comboBoxItems.Remove(comboBoxItems[index]);
                }

                // The recursive call is not awaited, but it runs synchronously up to its own
                // await, so probes still happen one after another. Example: with COM1, COM3 and
                // COM5 where only COM3 answers, index 2 removes COM5, index 1 keeps COM3, and
                // index 0 removes COM1, leaving COM3.
                if (index > 0)
                {
                    index--;
                    CheckBaseId(index, state);
                }
                else
                {
                    // After the last name, the list is bound and the probe port is released. The
                    // connect button is turned off when no ports remain, and turned back on only
                    // when state is true and some port remains.
                    portsBox.DataSource = comboBoxItems;
                    m_serialPort.OnDeviceDataArrayReceived -= SerialPort_DataReceived;
                    m_serialPort.Dispose();
                    m_serialPort = null;

                    if (comboBoxItems.Count == 0) connectBtn.Enabled = false;
                    if (state)
                        if (comboBoxItems.Count > 0) connectBtn.Enabled = true;
                }
            }
            catch
            {
                // Any exception, such as a port that fails to open, ends the whole probe. The list
                // is bound as it stands, with unprobed names still in it, and the probe port is
                // released the same way.
                portsBox.DataSource = comboBoxItems;
                m_serialPort.OnDeviceDataArrayReceived -= SerialPort_DataReceived;
                m_serialPort.Dispose();
                m_serialPort = null;

                if (comboBoxItems.Count == 0) connectBtn.Enabled = false;
                if (state)
                    if (comboBoxItems.Count > 0) connectBtn.Enabled = true;
            }

        }

        private void SerialPort_DataReceived(byte[] dataArrayReceived)
        {            
            // Posts the bytes to the UI thread, so IsCheckBaseId and the controls are only touched
            // there.
            BeginInvoke(new MethodInvoker(() => GetDataReceived(dataArrayReceived)));
        }

        private void GetDataReceived(byte[] dataArrayReceived)
        {
            try
            {
                Telegram telegram = new Telegram();

                // Frames that fail analysis or lack a four-byte device ID are ignored. Only a base
                // ID response whose data equals DFLT_BASE_ID sets the flag. Errors are logged and
                // not rethrown.
                if (!telegram.Analyse(dataArrayReceived)) return;
                if (telegram.DeviceId == null || telegram.DeviceId.Length != 4) return;

                if (telegram.DataType == Data_Type.GET_BASE_ID_RESPONSE)
                {
                    if (telegram.Data.SequenceEqual(Common.DFLT_BASE_ID)) IsCheckBaseId = true;
                    return;
                }

            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, SourceCodeFile, MethodBase.GetCurrentMethod().Name);

            }
        }

        /// <summary>
        /// When state is true the form opens on the unlock panel. This runs after the main
        /// constructor, so it overrides that constructor's adaptor panel choice.
        /// </summary>
        public Setting(SerialPortCommunication serialPort, byte[] unlockCode, bool state) : this(serialPort, unlockCode)
        {
            if (state)
            {
                Panels_hide();
                mPanelUnlock.Visible = true;
                unlockBtn.BackColor = Color.FromArgb(100, 100, 100);
                unlockBtn.ForeColor = Color.White;
                unlockBtn.Focus();

            }

        }
        #endregion

        #region General
        private void Settings_Load(object sender, EventArgs e)
        {
            try
            {
                LogHelper.StoreLog(string.Format("Setting is loaded"), SourceCodeFile, MethodBase.GetCurrentMethod().Name);

            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw ex;
            }
        }
        #endregion

        #region Protocol Adaptor
        /// <summary>
        /// Hides all six panels and paints all six menu buttons light grey with black text. Each
        /// menu handler calls this first, then shows its own panel and paints its button dark grey
        /// with white text.
        /// </summary>
        private void Panels_hide()
        {
            mPanelAdaptor.Visible = false;
            mPanelUnlock.Visible = false;
            mPanelDdf.Visible = false;
            mPanelLog.Visible = false;
            mPanelAbout.Visible = false;
            mPanelSoftwareLevel.Visible = false;


            adaptorBtn.BackColor = Color.FromArgb(240, 240, 240);
            unlockBtn.BackColor = Color.FromArgb(240, 240, 240);
            dDFBtn.BackColor = Color.FromArgb(240, 240, 240);
            logBtn.BackColor = Color.FromArgb(240, 240, 240);
            aboutBtn.BackColor = Color.FromArgb(240, 240, 240);
            SoftwareLevelBtn.BackColor = Color.FromArgb(240, 240, 240);


            adaptorBtn.ForeColor = Color.Black;
            unlockBtn.ForeColor = Color.Black;
            dDFBtn.ForeColor = Color.Black;
            logBtn.ForeColor = Color.Black;
            aboutBtn.ForeColor = Color.Black;
            SoftwareLevelBtn.ForeColor = Color.Black;

        }

        private void AdaptorBtn_Click(object sender, EventArgs e)
        {
            Panels_hide();
            mPanelAdaptor.Visible = true;
            adaptorBtn.Focus();

            adaptorBtn.BackColor = Color.FromArgb(100, 100, 100);
            adaptorBtn.ForeColor = Color.White;



        }
        /// <summary>
        /// Unlike the other menu handlers, this one does not move focus to its button.
        /// </summary>
        private void UnlockBtn_Click(object sender, EventArgs e)
        {
            Panels_hide();
            mPanelUnlock.Visible = true;
            unlockBtn.BackColor = Color.FromArgb(100, 100, 100);
            unlockBtn.ForeColor = Color.White;

        }

        private void DDFBtn_Click(object sender, EventArgs e)
        {
            Panels_hide();
            mPanelDdf.Visible = true;
            dDFBtn.Focus();
            dDFBtn.BackColor = Color.FromArgb(100, 100, 100);
            dDFBtn.ForeColor = Color.White;

        }
        private void LogBtn_Click(object sender, EventArgs e)
        {
            Panels_hide();
            mPanelLog.Visible = true;
            logBtn.Focus();
            logBtn.BackColor = Color.FromArgb(100, 100, 100);
            logBtn.ForeColor = Color.White;
        }
        private void UpdateDDFBtn_Click(object sender, EventArgs e)
        {
            // Modal dialog for the DDF chosen in the combo box. The button stays disabled until a
            // selection is made there.
            using (var form = new UpdateDdf(DdfFileName))
            {
                form.ShowDialog();
                dDFBtn.Focus();
            }
        }

        private void ClearLogBtn_Click(object sender, EventArgs e)
        {
            // Modal dialog. Focus returns to the log menu button afterwards.
            using (var form = new ClearLog())
            {
                form.ShowDialog();
                logBtn.Focus();
            }
        }

        /// <summary>
        /// Closes the port but keeps the object, so a later Connect reopens that same object under
        /// the selected name. It returns quietly when there is no port or the port is already
        /// closed.
        /// </summary>
        private void DisconnectBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_serialPort == null) return;

                if (!m_serialPort.IsOpened()) return;

                m_serialPort.Close();

                ConnectionStateView(false);



            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ConnectBtn_Click(object sender, EventArgs e)
        {
            try
            {
                portsBox.Focus();
                string portName = Convert.ToString(portsBox.SelectedItem);

                // Rereads the system port list. If it is empty, the click changes nothing.
                List<string> portList = SerialPortCommunication.GetPortNames();

                if (portList.Count == 0) return;

                // If the selected port has disappeared, its entry is dropped and the box is
                // rebound. DataSource is set to null first so the same list instance is picked up
                // again.
                if (!portList.Contains(portName))
                {
                    comboBoxItems.Remove(portName);
                    portsBox.DataSource = null;
                    portsBox.DataSource = comboBoxItems;
                    return;
                }

                // With no port object, a new one is created, given the connect and disconnect
                // handlers, and handed to the owner. Otherwise a closed port is reopened under the
                // selected name, and an already open one ends the click.
                if (m_serialPort == null)
                {
                    m_serialPort = new SerialPortCommunication(portName, true);

                    m_serialPort.OnDeviceDisconnected += SerialPort_Disconnected;
                    m_serialPort.OnDeviceConnected += SerialPort_Connected;

                    OnSettingsDeviceConnected?.Invoke(m_serialPort);
                }
                else
                {
                    if (m_serialPort.IsOpened()) return;

                    m_serialPort.PortName = portName;
                    m_serialPort.Open();
                }

                ConnectionStateView(true);


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Rebuilds the list from the system on every click and drops the current port object,
        /// keeping an open port's name first. Disposing it here is what a waiting CheckBaseId
        /// notices after its delay. A new probe then starts from the last name with state true, so
        /// Connect comes back on if any port remains.
        /// </summary>
        private void PortsBox_Click(object sender, EventArgs e)
        {
            try
            {
                portsBox.DataSource = null;
                comboBoxItems.Clear();
                comboBoxItems = SerialPortCommunication.GetPortNames();

                if (m_serialPort != null)
                {
                    if (m_serialPort.IsOpened()) comboBoxItems.Insert(0, m_serialPort.PortName);
                    m_serialPort.OnDeviceDisconnected -= SerialPort_Disconnected;
                    m_serialPort.OnDeviceConnected -= SerialPort_Connected;

                    m_serialPort.Dispose();
                    m_serialPort = null;
                }

                if (comboBoxItems.Count > 0)
                {
                    int i = comboBoxItems.Count - 1;
                    string name = comboBoxItems[i].ToString();
                    m_serialPort = new SerialPortCommunication(name, true);
                    m_serialPort.OnDeviceDataArrayReceived += SerialPort_DataReceived;
                    CheckBaseId(i, true);
                }
                else
                {
                    connectBtn.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SerialPort_Disconnected(string portName)
        {
            try
            {
                // BeginInvoke fails if the form has no window handle. That error is shown in a
                // message box instead of reaching the port.
                BeginInvoke(new System.Action(() => Disconnected(portName)));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public void Disconnected(string portName)
        {
            try
            {
                ConnectionStateView(false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SerialPort_Connected(string portName)
        {
            try
            {
                // Posted to the UI thread the same way as the disconnect callback.
                BeginInvoke(new System.Action(() => Connected(portName)));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void Connected(string portName)
        {
            try
            {
                // The newly connected port goes first in the list; an entry it already had is
                // removed first, so the name appears once.
                comboBoxItems.RemoveAll(name => name == portName);
                comboBoxItems.Insert(0, portName);
                portsBox.DataSource = null;
                portsBox.DataSource = comboBoxItems;
                ConnectionStateView(true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True means connected: the port choice and Connect are locked and only Disconnect works.
        /// False is the reverse.
        /// </summary>
        public void ConnectionStateView(bool state)
        {
            if (state)
            {
                connectBtn.Enabled = false;
                portsBox.Enabled = false;
                disconnectBtn.Enabled = true;
            }
            else
            {
                connectBtn.Enabled = true;
                portsBox.Enabled = true;
                disconnectBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Only detaches this form's handlers. The port is neither closed nor disposed, so an open
        /// connection outlives the window without calling back into it.
        /// </summary>
        private void Settings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_serialPort != null)
            {
                m_serialPort.OnDeviceDisconnected -= SerialPort_Disconnected;
                m_serialPort.OnDeviceConnected -= SerialPort_Connected;
                m_serialPort.OnDeviceDataArrayReceived -= SerialPort_DataReceived;
            }
            LogHelper.StoreLog(string.Format("Setting window is closed"), SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        #endregion

        #region Unlock

        /// <summary>
        /// Checking the box puts the default code in the text box, locks editing, stores the code
        /// if it differs from the saved one, and raises OnSettingsUnlockChanged. Unchecking only
        /// unlocks editing; nothing is stored until Save.
        /// </summary>
        private void MCheckBoxSettingsDfltCode_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                unlockBtn.Focus();
                MetroCheckBox checkBox = (MetroCheckBox)sender;

                if (checkBox.CheckState == CheckState.Checked)
                {
                    mTextBoxSettingsNewCode.Text = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", Common.DefaultUnlockCode[0], Common.DefaultUnlockCode[1], Common.DefaultUnlockCode[2], Common.DefaultUnlockCode[3]);

                    mTextBoxSettingsNewCode.Enabled = false;
                    saveUnlockBtn.Enabled = false;

                    LogHelper.StoreLog(string.Format("Default unlock code is checked"), SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);

                    // BitConverter uses machine byte order. On a little-endian machine, bytes
                    // 0x12, 0x34, 0xAB, 0xCD give 0xCDAB3412.
                    uint uintVal = BitConverter.ToUInt32(Common.DefaultUnlockCode, 0);

                    if (Properties.Settings.Default.UnlockCode != uintVal)
                    {
                        Properties.Settings.Default.UnlockCode = uintVal;

                        Properties.Settings.Default.Save();
                    }

                    OnSettingsUnlockChanged?.Invoke(Common.DefaultUnlockCode);
                }
                else
                {
                    mTextBoxSettingsNewCode.Enabled = true;
                    saveUnlockBtn.Enabled = true;

                    LogHelper.StoreLog(string.Format("Default unlock code is unchecked"), SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);

                }
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw ex;
            }

        }

        private void MTextBoxSettingsNewCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Key filtering is left to Common.CheckHexInput. The designer limits the box to 8
                // characters and makes input uppercase.
                Common.CheckHexInput(sender, e);
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw ex;
            }
        }

        private void SaveUnlockBtn_Click(object sender, EventArgs e)
        {
            try
            {
                LogHelper.StoreLog(string.Format("Save unlock button is checked"), SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
                unlockBtn.Focus();
                string strBuff = mTextBoxSettingsNewCode.Text;

                // Empty, all-zero and all-F entries are rejected by putting the current code back
                // into the box.
                if (strBuff == "" || strBuff == "00000000" || string.Equals(strBuff, "FFFFFFFF", StringComparison.OrdinalIgnoreCase))
                {
                    mTextBoxSettingsNewCode.Text = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", m_unlockCode[0], m_unlockCode[1], m_unlockCode[2], m_unlockCode[3]);
                    return;
                }

                // Short input is padded on the right, so "1A2B" becomes "1A2B0000".
                while (mTextBoxSettingsNewCode.Text.Length < 8)
                {
                    mTextBoxSettingsNewCode.Text += "0";
                }

                // Padding turns input such as "0" or "000" into all zeros, so this check is
                // repeated after it.
                if (mTextBoxSettingsNewCode.Text == "00000000")
                {
                    mTextBoxSettingsNewCode.Text = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", m_unlockCode[0], m_unlockCode[1], m_unlockCode[2], m_unlockCode[3]);
                    return;
                }

                strBuff = mTextBoxSettingsNewCode.Text;

                byte[] byteBuff = API.Common.ConvertStr.ToByteArray(strBuff);

                // Only a code that differs from the constructor's is stored and announced. It is
                // stored with the same byte-order conversion used for the default code.
                if (!m_unlockCode.SequenceEqual(byteBuff))
                {
                    uint uintVal = BitConverter.ToUInt32(byteBuff, 0);
                    Properties.Settings.Default.UnlockCode = uintVal;

                    Properties.Settings.Default.Save();

                    LogHelper.StoreLog(string.Format("New code is changed"), SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    OnSettingsUnlockChanged?.Invoke(byteBuff);

                    // Assigning Checked here also runs the checkbox handler when the box was
                    // unchecked. That handler's save is skipped because the stored value already
                    // matches.
                    if (byteBuff.SequenceEqual(Common.DefaultUnlockCode))
                    {
                        mCheckBoxSettingsDfltCode.CheckState = CheckState.Checked;

                        mTextBoxSettingsNewCode.Enabled = false;
                        saveUnlockBtn.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw ex;
            }

        }



        #endregion

        #region DDF
        private void MComboBoxDdf_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Changes while the box is disabled are ignored, which covers the binding in the
                // constructor. Otherwise the handler enables Update DDF and keeps the entry's text
                // in DdfFileName.
                if (mComboBoxDdf.Enabled)
                {
                    ComboBox combo = (ComboBox)sender;

                    LogHelper.StoreLog(string.Format("the DDF file " + combo.SelectedItem?.ToString() + " is selected"), SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);

                    updateDDFBtn.Enabled = true;
                    DdfFileName = mComboBoxDdf.SelectedItem.ToString();
                }
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
                throw ex;
            }
        }

        /// <summary>
        /// Only logs and moves focus. The designer leaves this button disabled.
        /// </summary>
        private void MBtnUpdateAllDdf_Click(object sender, EventArgs e)
        {
            LogHelper.StoreLog(string.Format("Update all DDF files"), SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
            dDFBtn.Focus();
        }

        private void MComboBoxLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;

            // The chosen level ("Light", "Full" or "Off") is saved only when it differs from the
            // stored one. So the constructor's assignment of the saved value does not save again.
            if (combo.SelectedItem.ToString() != Properties.Settings.Default.LogLevel)
            {
                Properties.Settings.Default.LogLevel = combo.SelectedItem.ToString();
                Properties.Settings.Default.Save();
                LogHelper.StoreLog(string.Format("Log level changed to " + combo.SelectedItem.ToString()), SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
        #endregion

        #region General
        private void MBtnExportLog_Click(object sender, EventArgs e)
        {
            logBtn.Focus();
            // Copies logFile.txt from the ProComm folder under the user's application data folder
            // to the chosen file, reading and writing with code page 850.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            dlg.DefaultExt = "txt";
            dlg.FilterIndex = 1;
            dlg.Title = "Save a copy of Log file";

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            if (dlg.FileName != "")

            {
                try
                {
                    // The output file is opened, and so created or emptied, before the log file is
                    // looked for. If the log does not exist, the method returns and leaves that
                    // file empty.
                    using (StreamWriter outputFile = new StreamWriter(dlg.FileName, false, Encoding.GetEncoding(850)))
                    {
                        outputFile.AutoFlush = true;

                        string appDataLocation = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        string exeLocation = Path.Combine(appDataLocation, "ProComm");
                        string logFileLocation = Path.Combine(exeLocation, "logFile.txt");

                        if (!File.Exists(logFileLocation)) return;
                        string data = string.Empty;
                        using (StreamReader sr = new StreamReader(logFileLocation, Encoding.GetEncoding(850)))
                        {
                            data = sr.ReadToEnd();
                            sr.Close();
                        }
                        outputFile.Write(data);
                        outputFile.Close();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.StoreLogError(ex.Message, SourceCodeFile, System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw ex;
                }
            }
        }
        #endregion

        private void Setting_MouseEnter(object sender, EventArgs e)
        {
            // Entering or hovering over the form gives the form focus.
            Focus();
        }

        private void Setting_MouseHover(object sender, EventArgs e)
        {
            Focus();
        }

        private void mTextBoxSettingsAdaptor_Click(object sender, EventArgs e)
        {

        }

        private void metroTextBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Follows the same pattern as the other menu handlers.
        /// </summary>
        private void AboutBtn_Click(object sender, EventArgs e)
        {
            Panels_hide();
            mPanelAbout.Visible = true;
            aboutBtn.Focus();
            aboutBtn.BackColor = Color.FromArgb(100, 100, 100);
            aboutBtn.ForeColor = Color.White;
        }


        private void metroTextBox4_Click(object sender, EventArgs e)
        {

        }
        //When clicking the Software Level Button
        private void SoftwareLevelBtn_Click(object sender, EventArgs e)
        { 
            Panels_hide();
            mPanelSoftwareLevel.Visible = true;
            SoftwareLevelBtn.Focus();
            SoftwareLevelBtn.BackColor = Color.FromArgb(100, 100, 100);
            SoftwareLevelBtn.ForeColor = Color.White;
        }

        
    }
}
