/*
 * Drives the menu side of the main form: picking a protocol and device type, adding devices to the
 * grid by learn or by ID, running tools on the chosen device, showing one parameter panel at a
 * time, exporting settings, remote unlocking, and building the parameter and link-table controls
 * at run time. The selections chain together. A protocol choice fills the device-type box, a type
 * choice enables the add-device box and sets the buttons from whether the device is mains powered,
 * and an add-device choice starts a learn window or ID entry. Run-time controls are found again
 * only by name plus an index, such as "boundBox" + i, so the names given by the Create helpers
 * must match the lookups in GetInboundEntry and UncheckAllSend. Remote unlock relies on the shared
 * flags RemoteState and unlockIsDone to stop pending delayed sends.
 */
namespace ProComm
{
    using MetroFramework.Controls;
    using ProComm.API;
    using ProComm.DDF;
    using ProComm.HAL;
    using ProComm.Reman;
    using ProComm.LOG2;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public partial class Form1 : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Builds one Inbound entry per link-table row by scanning every control of mPanelInbound
        /// for the names boundBox{i}, boundChannel{i} and boundeep{i}. The rows were made by
        /// CreateLinkTableEntry. A row whose controls are missing is still added.
        /// </summary>
        private List<Inbound> GetInboundEntry()
        {
            var inboundEntries = new List<Inbound>();
            // A single Inbound value is reused on every pass. Inbound is a struct, so each Add
            // below stores a copy; any value a later row leaves unset stays as the earlier row
            // wrote it.
            var entry = new Inbound();
            // StartLinkTable stores the row count in the panel's TabIndex, so here it serves as
            // the number of rows, not as tab order.
            var entriesNum = mPanelInbound.TabIndex;
            for (byte i = 0; i < entriesNum; i++)
            {
                entry.Index = i;
                foreach (Control ctrl in mPanelInbound.Controls)
                {
                    if (ctrl.Name == "boundBox" + i)
                    {
                        entry.DeviceId = ctrl.Text;
                    }

                    if (ctrl.Name == "boundChannel" + i)
                    {
                        entry.Channel = ctrl.Text;
                    }

                    // CreateLinkTableEntry fills these combos with items shaped "RR-FF-TT
                    // description", so the first 8 characters are the EEP code. For example,
                    // "A5-02-05  text" gives "A5-02-05". With no selection, or an item shorter
                    // than 8 characters, the entry gets "00-00-00".
                    if (ctrl.Name == "boundeep" + i)
                    {
                        if ((ctrl as MetroComboBox).SelectedIndex < 0)
                            entry.Eep = "00-00-00";
                        else if ((ctrl as MetroComboBox).SelectedItem.ToString() == null)
                            entry.Eep = "00-00-00";
                        else if ((ctrl as MetroComboBox).SelectedItem.ToString().Length < 8)
                            entry.Eep = "00-00-00";
                        else
                            entry.Eep = (ctrl as MetroComboBox).SelectedItem.ToString().Substring(0, 8);
                    }
                }

                inboundEntries.Add(entry);
            }

            return inboundEntries;
        }

        /// <summary>
        /// Serializes the device-configuration parameters, plus the inbound link table when include
        /// is true, into XML, then saves it where the user chooses. The XML is first written to
        /// export.xml in a ProComm folder under the user's application-data folder. It is then read
        /// back and copied to the chosen file. Any exception is logged and thrown again.
        /// </summary>
        private void Export(bool include)
        {
            try
            {
                var export_Struct = new Export_struct();
                export_Struct.parameter = ExportParameter(mPanelDeviceConfiguration);

                if (include)
                    export_Struct.Inbound = GetInboundEntry();
                else
                    export_Struct.Inbound = null;
                XmlSerializer serializer = new XmlSerializer(export_Struct.GetType());
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // StreamWriter does not create missing folders, so the ProComm folder must already
                // exist; otherwise the constructor throws and the catch logs it.
                string path = Path.Combine(appData, "ProComm");
                string fileName = Path.Combine(path, "export.xml");
                StreamWriter writer = new StreamWriter(fileName);
                serializer.Serialize(writer, export_Struct);
                writer.Close();

                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "Xml files (*.xml)|*.xml|All files (*.*)|*.*";
                saveFileDialog1.DefaultExt = "txt";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.Title = "Export device parameter";
                // Cancelling the dialog leaves export.xml in the application-data folder and
                // writes nothing else.
                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                    return;

                if (saveFileDialog1.FileName != string.Empty)
                {
                    // Both the reader and the writer use code page 850, a single-byte encoding, so
                    // the text read is written back as the same bytes the serializer produced.
                    using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName, false, Encoding.GetEncoding(850)))
                    {
                        sw.AutoFlush = true;
                        if (!File.Exists(fileName))
                            return;
                        string result = string.Empty;
                        using (StreamReader reader = new StreamReader(fileName, Encoding.GetEncoding(850)))
                        {
                            result = reader.ReadToEnd();
                            reader.Close();
                        }

                        sw.Write(result);
                        sw.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
                throw ex;
            }
        }

        private void ProtocolBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogHelper.StoreLog(protocolBox.SelectedItem?.ToString() + " is selected on protocol box");
            // Only protocol index 0 is handled. Any other index leaves the device-type and
            // add-device boxes as they are.
            switch (protocolBox.SelectedIndex)
            {
                case 0:
                    List<string> products = new List<string>();
                    // Item k of deviceTypeBox is Devices[k].Type. The other handlers depend on
                    // this order when they read Devices[deviceTypeBox.SelectedIndex].
                    foreach (var item in Devices)
                    {
                        products.Add(item.Type);
                    }

                    // Filled as items, not bound: under Mono a bound box set back to -1 chooses
                    // its first item again (Clear would choose a type, and each add "Add by learn").
                    deviceTypeBox.Items.Clear();
                    deviceTypeBox.Items.AddRange(products.ToArray());
                    // Setting SelectedIndex to -1 after filling stops a type from being selected
                    // automatically, so the user has to pick one.
                    deviceTypeBox.SelectedIndex = -1;
                    addDeviceBox.Items.Clear();
                    addDeviceBox.Items.AddRange(Common.EnOceanAddDeviceList);
                    addDeviceBox.SelectedIndex = -1;
                    break;

                default:

                    break;
            }
        }

        /// <summary>
        /// Updates the buttons for the chosen device type. previousIndex makes picking the same
        /// index again a no-op, so Clear runs only when the type really changes. Clearing the
        /// selection sets previousIndex to -1, so the next pick always counts as a change.
        /// </summary>
        private void DeviceTypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (deviceTypeBox.SelectedIndex < 0)
            {
                addDeviceBox.Enabled = false;
                findDeviceBtn.Enabled = false;
                previousIndex = -1;
            }
            else
            {
                addDeviceBox.Enabled = true;
                LogHelper.StoreLog(deviceTypeBox.SelectedItem.ToString() + " is selected on device type box");
                if (previousIndex == deviceTypeBox.SelectedIndex)
                    return;
                previousIndex = deviceTypeBox.SelectedIndex;
                Clear();

                addDeviceBox.Enabled = true;
                // Mains-powered devices get the find and receive-remote-learn buttons enabled, and
                // all others get both disabled. The Enabled checks only skip setting a value that
                // is already in place.
                if (Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                {
                    if (!receiveRemoteLearnBtn.Enabled)
                        receiveRemoteLearnBtn.Enabled = true;
                    if (!findDeviceBtn.Enabled)
                        findDeviceBtn.Enabled = true;
                }
                else
                {
                    if (receiveRemoteLearnBtn.Enabled)
                        receiveRemoteLearnBtn.Enabled = false;
                    if (findDeviceBtn.Enabled)
                        findDeviceBtn.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Starts learn (index 0) or ID entry (index 1), then sets the box back to -1 so the same
        /// option can be chosen again. That reset raises this handler once more with index -1,
        /// which only logs and falls into default.
        /// </summary>
        private async void AddDeviceBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogHelper.StoreLog(addDeviceBox.SelectedItem?.ToString() + " is selected on add device box");
            // The await lets this selection event return before any dialog opens. The rest of the
            // method then resumes on the UI thread through the captured context.
            await Task.Delay(5);
            switch (addDeviceBox.SelectedIndex)
            {
                case 0:
                    // AddByLearn only opens the learn window and returns at once;
                    // AddByLearnTimer_Tick finishes the job when the countdown ends.
                    AddByLearn();
                    break;

                case 1:
                    AddById();
                    break;

                default:

                    break;
            }

            addDeviceBox.SelectedIndex = -1;
        }

        /// <summary>
        /// Passed as a callback to the no-devices dialog. BeginInvoke posts AddById to the UI
        /// thread, so it runs after the handler that raised the callback has returned.
        /// </summary>
        private void AddById_Invoke()
        {
            BeginInvoke(new Action(() => AddById()));
        }

        /// <summary>
        /// Needs an open serial port. The ID dialog's OnAddId event is routed to AddId_Invoke only
        /// while the dialog is shown, and the handler is detached once it closes.
        /// </summary>
        private void AddById()
        {
            LogHelper.StoreLog("Add by Id process start");
            if (!IsSerialConnected()) 
                return;
                
            using (AddDeviceById addId = new AddDeviceById())
            {
                addId.OnAddId += AddId_Invoke;
                addId.ShowDialog();
                addId.OnAddId -= AddId_Invoke;
            }
        }

        private void AddId_Invoke(string newId)
        {
            BeginInvoke(new Action(() => AddId(newId)));
        }

        /// <summary>
        /// Adds newId to DeviceIdList and as a new grid row. Nothing is added when no device type
        /// is chosen, and an ID already in the list shows a dialog instead. Column 5 gets "4BS"
        /// when the type's first TxEEP has Rorg 0xA5, "VLD" for 0xD2, and stays empty otherwise,
        /// including when the type has no TxEEPs.
        /// </summary>
        private void AddId(string newId)
        {
            try
            {
                if (deviceTypeBox.SelectedIndex < 0)
                    return;
                if (DeviceIdList.Contains(newId))
                {
                    using (DeviceAlreadyInList idStatus = new DeviceAlreadyInList())
                    {
                        idStatus.ShowDialog();
                    }

                    return;
                }

                string type = string.Empty;
                if (Devices[deviceTypeBox.SelectedIndex].TxEEPs.Count > 0)
                {
                    if (Devices[deviceTypeBox.SelectedIndex].TxEEPs[0].Rorg == 0xA5)
                        type = "4BS";
                    else if (Devices[deviceTypeBox.SelectedIndex].TxEEPs[0].Rorg == 0xD2)
                        type = "VLD";
                }

                // The list and the grid are filled together. ToolsBox_SelectedIndexChanged expects
                // every grid ID to be found in DeviceIdList.
                DeviceIdList.Add(newId);
                int index = metroGrid1.Rows.Add();
                metroGrid1.Rows[index].Cells[0].Value = newId;
                metroGrid1.Rows[index].Cells[5].Value = type;
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
                throw ex;
            }
        }

        private void TryAgain_AddByLearn()
        {
            BeginInvoke(new Action(() => AddByLearn()));
        }

        /// <summary>
        /// Opens a learn window. timeLabel is set to ADD_TIME_S and serves as the countdown, the
        /// cancel button is shown, and the tick timer starts. deviceIsAddedInLearn is cleared so
        /// the last tick can tell whether a device was learned in this window.
        /// </summary>
        private void AddByLearn()
        {
            try
            {
                LogHelper.StoreLog("Add by learn process start");

                if (deviceTypeBox.SelectedIndex < 0)
                    return;
                if (!IsSerialConnected()) 
                    return;

                if (Devices[deviceTypeBox.SelectedIndex].TxEEPs.Count == 0)
                {
                    NotifyUser("device has no EEP");
                    return;
                }

                timeLabel.Text = ADD_TIME_S.ToString();
                cancelTimer.Show();
                addByLearnTimer.Enabled = true;
                deviceIsAddedInLearn = false;
                RecomEnabled(false);
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// The text of timeLabel is the only place the remaining time is kept. Each tick lowers it
        /// by one. Text that does not parse, such as the "" set by CancelTimer_Click, stops the
        /// timer. Starting from 3, the ticks show 2, 1, 0 and then -1, which ends the window, so it
        /// lasts ADD_TIME_S + 1 ticks.
        /// </summary>
        private void AddByLearnTimer_Tick(object sender, EventArgs e)
        {
            bool tryParse = int.TryParse(timeLabel.Text, out int time);
            if (!tryParse)
            {
                addByLearnTimer.Enabled = false;
                return;
            }

            time--;
            timeLabel.Text = time.ToString();
            if (time < 0)
            {
                timeLabel.Text = "";
                cancelTimer.Hide();
                addByLearnTimer.Enabled = false;
                MovableWind(true);
                // If nothing was learned, a dialog offers trying again or adding by ID; tryAgain
                // is true only when the grid already has rows. Both callbacks go through
                // BeginInvoke, so they run after this tick handler ends.
                if (!deviceIsAddedInLearn)
                {
                    bool tryAgain = false;
                    if (metroGrid1.Rows.Count > 0)
                        tryAgain = true;

                    using (NoDevicesFound_AddByLearn noFound = new NoDevicesFound_AddByLearn(tryAgain))
                    {
                        noFound.OnTryAgain += TryAgain_AddByLearn;
                        noFound.OnAddById += AddById_Invoke;
                        noFound.ShowDialog();
                        noFound.OnTryAgain -= TryAgain_AddByLearn;
                        noFound.OnAddById -= AddById_Invoke;
                    }
                }

                // Controls are switched back on here only while the configuration button is
                // enabled.
                if (deviceConfigurationBtn.Enabled)
                    RecomEnabled(true);
            }
        }

        /// <summary>
        /// Stops both the learn timer and the find timer and clears the get/set job flags. The else
        /// branch reads Devices[deviceTypeBox.SelectedIndex] only when the grid is empty, because
        /// &amp;&amp; stops early. It turns on find again for an empty grid of a mains-powered
        /// type.
        /// </summary>
        private void CancelTimer_Click(object sender, EventArgs e)
        {
            timeLabel.Text = "";
            cancelTimer.Hide();
            addByLearnTimer.Enabled = false;
            findTimer.Enabled = false;
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
            WaitingSignalOff();
            // A job that waited for a signal is over, so a later signal starts nothing of it.
            ActionState = false;
            IsGetDevice = false;
            IsSetDevice = false;
            Movable = true;
            if (deviceConfigurationBtn.Enabled)
            {
                RecomEnabled(true);
            }
            else
            {
                addDeviceBox.Enabled = true;
                if (metroGrid1.Rows.Count == 0 && Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                {
                    findDeviceBtn.Enabled = true;
                    Movable = true;
                    metroGrid1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Clears the status text and the countdown and stops the waiting-signal timer. It shares
        /// the label and the cancel button with the learn countdown.
        /// </summary>
        private void WaitingSignalOff()
        {
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
            waitingSignalTimer.Enabled = false;
            timeLabel.Text = "";
            cancelTimer.Hide();
        }

        /// <summary>
        /// The index is read before toolsBox is set back to -1, because that reset raises this
        /// handler again. The nested call sees -1 and falls into default.
        /// </summary>
        private void ToolsBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = toolsBox.SelectedIndex;
            string selectedDeviceId = string.Empty;

            LogHelper.StoreLog(toolsBox.SelectedItem?.ToString() + " is selected on tools box");

            if (metroGrid1.Rows.Count == 0)
                NotifyUser("Select a device Id");
            else
            {
                // Moves the selected grid row's ID to the front of DeviceIdList, so it comes first
                // in the list handed to the tool. FindIndex gives -1 for an ID that is not in the
                // list, and the indexer then throws; AddId keeps the grid and the list in step.
                if (metroGrid1.SelectedRows.Count > 0)
                {
                    selectedDeviceId = metroGrid1.SelectedRows[0].Cells[0].Value.ToString();
                    int index = DeviceIdList.FindIndex(x => x == selectedDeviceId);
                    string WantToBeFirst = DeviceIdList[index];
                    DeviceIdList.RemoveAt(index);
                    DeviceIdList.Insert(0, WantToBeFirst);
                }

                if (deviceTypeBox.SelectedIndex < 0)
                    NotifyUser("Select a device Type");
                else
                {
                    string deviceType = deviceTypeBox.SelectedItem.ToString();
                    
                    toolsBox.SelectedIndex = -1;
                    switch (i)
                    {
                        case 0:
                            {
                                if (!IsSerialConnected())
                                    return;
                                using (ChangeUnlockCode changeUC = new ChangeUnlockCode(DeviceIdList, deviceType, UnlockCode, serialPort))
                                {
                                    changeUC.ShowDialog();
                                }
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// || stops early, so IsOpened is never called on a null port. If the port is not
        /// connected, NotConnected runs and the caller should stop.
        /// </summary>
        private bool IsSerialConnected()
        {
            if (serialPort == null || !serialPort.IsOpened())
            {
                NotConnected();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Toggles the configuration panel. A click while it is visible just hides all panels.
        /// Otherwise the other panels are hidden, and this one is shown with its button
        /// highlighted.
        /// </summary>
        private void DeviceConfigurationBtn_Click(object sender, EventArgs e)
        {
            LogHelper.StoreLog(" Device configuration panel is selected");
            if (deviceTypeBox.SelectedIndex < 0)
                return;
            if (mPanelDeviceConfiguration.Visible)
            {
                HideAllPanelsInParameters();
                return;
            }

            HideAllPanelsInParameters();
            deviceConfigurationBtn.Image = Properties.Resources.minus;
            deviceConfigurationBtn.BackColor = System.Drawing.Color.FromArgb(64, 126, 201);
            deviceConfigurationBtn.ForeColor = System.Drawing.Color.WhiteSmoke;
            mPanelDeviceConfiguration.Show();
        }

        /// <summary>
        /// Finds the first DdfFiles entry of the device whose productId bytes equal productId, then
        /// parses Resources\DDF\&lt;name&gt;.xml under the executable's folder. It returns null
        /// when no entry matches or the matching FileName is empty.
        /// </summary>
        private static List<ParamStruct> ReadDDF(int deviceIndex, byte[] productId, List<DeviceStuct> devices)
        {
            string path = Path.GetDirectoryName(Application.ExecutablePath);

            string filename = "";
            foreach (var ddf in devices[deviceIndex].DdfFiles)
            {
                if (ddf.productId.SequenceEqual(productId))
                {
                    filename = ddf.FileName;
                    break;
                }
            }

            if (filename.Length > 0)
            {
                filename = "\\Resources\\DDF\\" + filename + ".xml";
                return ParseDDF.Parse(path + filename);
            }

            return null;
        }

        /// <summary>
        /// Unchecks every MetroCheckBox whose name starts with "sendToDeviceCheck" and has a
        /// suffix. Length &gt; 17 rules out the bare 17-letter name, while names such as
        /// "sendToDeviceCheck3" match. It also unchecks the two select-all boxes.
        /// </summary>
        private static void UncheckAllSend(Panel parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl.Name.Length > 17 && ctrl.Name.Substring(0, 17) == "sendToDeviceCheck" && ctrl.GetType() == typeof(MetroCheckBox))
                {
                    if ((ctrl as MetroCheckBox).CheckState == CheckState.Checked)
                        (ctrl as MetroCheckBox).CheckState = CheckState.Unchecked;
                }
                else if (ctrl.Name == "selectAllCheck" || ctrl.Name == "selectAll")
                {
                    if ((ctrl as MetroCheckBox).CheckState == CheckState.Checked)
                        (ctrl as MetroCheckBox).CheckState = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Lays out parameter number i as a block that starts at y = i * STEP, with offsets 60 to
        /// 145 inside the block. Control names carry parameter.Index, not i. A two-value enum
        /// becomes two check boxes 120 px apart with the default one checked. A larger enum becomes
        /// a combo set to the default value. A scaled value becomes min/max labels, a text box
        /// holding the default, and a unit label.
        /// </summary>
        private static void CreateParameter(ParamStruct parameter, int i, Panel mPanel)
        {
            string index = parameter.Index.ToString();
            CreateLabel("index" + index, 10, (60 + (i * STEP)), 80, 20, "Parameter : " + parameter.Index.ToString(), mPanel, i);
            CreateLabel("description" + index, 95, (60 + (i * STEP)), 200, 20, " - " + API.Common.ConvertStr.ToLowerCase(parameter.Description).Replace("_", " ").Trim(), mPanel, i);
            CreateCheck("sendToDeviceCheck" + index, mPanel.Size.Width - 100, 80 + (i * STEP), 100, 10, "Send to device", mPanel, true, false, i);
            if (parameter.Enum.HasEnum)
            {
                if (parameter.Enum.Count == 2)
                {
                    for (int j = 0; j < parameter.Enum.Count; j++)
                    {
                        if (parameter.Enum.DefaultValue == j)
                            CreateCheck("enumValue" + index + j.ToString(), 10 + (120 * j), 100 + (i * STEP), 100, 20, parameter.Enum.EnumList[j].EnumValue.Description, mPanel, false, true, i);
                        else
                            CreateCheck("enumValue" + index + j.ToString(), 10 + (120 * j), 100 + (i * STEP), 100, 20, parameter.Enum.EnumList[j].EnumValue.Description, mPanel, false, false, i);
                    }
                }
                else
                {
                    // Placed at x = -100, left of the visible area, this label keeps the enum
                    // default as text rather than as something the user sees.
                    CreateLabel("comboDefault" + index, -100, 80 + (i * STEP), 100, 20, parameter.Enum.DefaultValue.ToString(), mPanel, i);
                    CreateCombo("combo" + index, 10, 95 + (i * STEP), 120, 20, mPanel, i);
                    for (int j = 0; j < parameter.Enum.Count; j++)
                    {
                        AddToCombo("combo" + index, parameter.Enum.EnumList[j].EnumValue.Description, mPanel);
                    }

                    SetComboIndex("combo" + index, parameter.Enum.DefaultValue, mPanel);
                }
            }
            else if (parameter.Scaled.HasScaled)
            {
                // The length passed to CreateTextBox is 2 characters per byte, plus 1 per 3 bytes,
                // plus 1. For example, 4 bytes gives 8 + 1 + 1 = 10.
                int size = (parameter.Scaled.Length_In_Bytes * 2) + (parameter.Scaled.Length_In_Bytes / 3) + 1;
                int minScale = parameter.Scaled.Scale.Min;
                int maxScale = parameter.Scaled.Scale.Max;
                int minRange = parameter.Scaled.Range.Min;
                int maxRange = parameter.Scaled.Range.Max;

                CreateLabel("MinLabel" + index, 10, 85 + (i * STEP), 20, 20, "Min: ", mPanel, i);
                CreateLabel("MinValue" + index, 48, 85 + (i * STEP), 50, 20, minScale.ToString(), mPanel, i);
                CreateLabel("MaxLabel" + index, 120, 85 + (i * STEP), 20, 20, "Max: ", mPanel, i);
                CreateLabel("MaxValue" + index, 158, 85 + (i * STEP), 50, 20, maxScale.ToString(), mPanel, i);

                CreateTextBox("scaleBox" + index, 10, 110 + (i * STEP), 100, 28, parameter.Scaled.Default_Value.ToString(), size, mPanel, i);
                CreateLabel("UnitLabel" + index, 110, 115 + (i * STEP), 50, 20, parameter.Scaled.Unit, mPanel, i);
                // The range labels sit at negative x, out of view, and keep the raw range next to
                // the displayed scale.
                CreateLabel("MinRange" + index, -100, 85 + (i * STEP), 50, 20, minRange.ToString(), mPanel, i);
                CreateLabel("MaxRange" + index, -200, 85 + (i * STEP), 50, 20, maxRange.ToString(), mPanel, i);
            }

            CreateLine("line" + index, 0, 145 + (i * STEP), mPanel.Size.Width, 3, mPanel);
        }

        /// <summary>
        /// Builds link-table row i, 50 px below row i - 1. It creates boundBox{i}, boundeep{i},
        /// boundChannel{i} and sendToDeviceCheck{i}, the names GetInboundEntry and UncheckAllSend
        /// look for. A device with no RxEEPs gets an empty EEP combo, made with the extra false
        /// argument.
        /// </summary>
        private static void CreateLinkTableEntry(int i, Panel mPanel, List<DeviceStuct> devices, int index)
        {
            // Link-table rows are 50 px apart.
            int rowSpacing = 50;
            CreateLabel("index" + i.ToString(), 10, 70 + (rowSpacing * i), 20, 30, i.ToString(), mPanel, i);
            CreateTextBox("boundBox" + i.ToString(), 40, 60 + (rowSpacing * i), 90, 30, "", 8, mPanel, i);
            if (devices[index].RxEEPs.Count == 0)
                CreateCombo("boundeep" + i.ToString(), 135, 60 + (rowSpacing * i), 205, 30, mPanel, i, false);
            else
            {
                CreateCombo("boundeep" + i.ToString(), 135, 60 + (rowSpacing * i), 205, 30, mPanel, i);
                for (int j = 0; j < devices[index].RxEEPs.Count; j++)
                {
                    StringBuilder eep = new StringBuilder();
                    // X2 gives two upper-case hex digits per field. Rorg 0xA5, Func 0x02 and Type
                    // 0x05 give "A5-02-05", always 8 characters, which GetInboundEntry cuts back
                    // out.
                    eep.AppendFormat("{0:X2}-{1:X2}-{2:X2}", devices[index].RxEEPs[j].Rorg, devices[index].RxEEPs[j].Func, devices[index].RxEEPs[j].Type);
                    AddToCombo("boundeep" + i.ToString(), eep.ToString() + "  " + devices[index].RxEEPs[j].Description, mPanel);
                }
            }

            CreateTextBox("boundChannel" + i.ToString(), 345, 60 + (rowSpacing * i), 30, 30, "00", 2, mPanel, i);
            CreateCheck("sendToDeviceCheck" + i.ToString(), 400, 70 + (rowSpacing * i), 60, 20, "Send", mPanel, false, false, i);
        }

        /// <summary>
        /// Empties the panel, stores the row count in TabIndex for GetInboundEntry, and adds the
        /// headers and the select-all box. It has to run before the CreateLinkTableEntry calls,
        /// since Controls.Clear would remove their rows.
        /// </summary>
        private static void StartLinkTable(int size, Panel mPanel)
        {
            mPanel.Controls.Clear();
            mPanel.TabIndex = size;
            CreateLabel("TextIndex", 2, 30, 45, 20, "Index", mPanel, 0);
            CreateLabel("TextID", 55, 30, 75, 20, "Device ID", mPanel, 0);
            CreateLabel("TextEep", 220, 30, 40, 20, "EEP", mPanel, 0);
            CreateLabel("TextChannel", 335, 30, 60, 20, "Channel", mPanel, 0);
            CreateCheck("selectAllCheck", 400, 10, 70, 20, "Select all", mPanel, false, false, 0);
        }

        private void SetOutboundLinkTable(byte size)
        {
        }

        /// <summary>
        /// Toggles the inbound panel the same way as the configuration button, but it first tells
        /// the user when no device type is chosen.
        /// </summary>
        private void InboundBtn_Click(object sender, EventArgs e)
        {
            LogHelper.StoreLog(" Inbound panel is selected");
            if (deviceTypeBox.SelectedIndex < 0)
            {
                NotifyUser("Select a device type");
                return;
            }

            if (mPanelInbound.Visible)
            {
                HideAllPanelsInParameters();
                return;
            }

            HideAllPanelsInParameters();
            inboundBtn.Image = Properties.Resources.minus;
            inboundBtn.BackColor = System.Drawing.Color.FromArgb(64, 126, 201);
            inboundBtn.ForeColor = System.Drawing.Color.WhiteSmoke;
            mPanelInbound.Show();
        }

        /// <summary>
        /// Toggles the outbound panel the same way, with the same check for a chosen device type.
        /// </summary>
        private void OutboundBtn_Click(object sender, EventArgs e)
        {
            LogHelper.StoreLog(" Outbound panel is selected");
            if (deviceTypeBox.SelectedIndex < 0)
            {
                NotifyUser("Select a device type");
                return;
            }

            if (mPanelOutbound.Visible)
            {
                HideAllPanelsInParameters();
                return;
            }

            HideAllPanelsInParameters();
            outboundBtn.Image = Properties.Resources.minus;
            outboundBtn.BackColor = System.Drawing.Color.FromArgb(64, 126, 201);
            outboundBtn.ForeColor = System.Drawing.Color.WhiteSmoke;
            mPanelOutbound.Show();
        }

        private void RemoteLearnBtn_Click(object sender, EventArgs e)
        {
            LogHelper.StoreLog(" Remote learn is selected");

            if (deviceTypeBox.SelectedIndex < 0)
                return;

            // The receive button is set from the mains-powered flag before the toggle, so it is
            // correct even when the click hides the panel.
            if (Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                receiveRemoteLearnBtn.Enabled = true;
            else
                receiveRemoteLearnBtn.Enabled = false;
            if (mPanelRemoteLearn.Visible)
            {
                HideAllPanelsInParameters();
                return;
            }

            HideAllPanelsInParameters();
            remoteLearnBtn.Image = Properties.Resources.minus;
            remoteLearnBtn.BackColor = System.Drawing.Color.FromArgb(64, 126, 201);
            remoteLearnBtn.ForeColor = System.Drawing.Color.WhiteSmoke;
            mPanelRemoteLearn.Show();
        }

        private void ReceiveRemoteLearnBtn_Click(object sender, EventArgs e)
        {
            LogHelper.StoreLog(" Receive Remote Learn button is selected");
            // A null ID from GetSelectedId ends the click without sending anything.
            byte[] deviceId = GetSelectedId();
            if (deviceId == null)
                return;

            StartUnlock(deviceId, 3);
        }

        /// <summary>
        /// Schedules attempt unlock sends and one final lock, all as async void calls that return
        /// at once. With attempt 3, the unlocks fire after 0, 1 and 2 × ACTION_TIME_MS, and the
        /// lock check fires after 3 × ACTION_TIME_MS. Each send happens only while RemoteState is
        /// true and unlockIsDone is still false when its delay ends.
        /// </summary>
        private void StartUnlock(byte[] deviceId, byte attempt)
        {
            statusArea_Label.Text = "Unlocking the device";
            unlockIsDone = false;
            RemoteState = true;
            statusArea_Label.Focus();
            int i = 0;
            while (i < attempt)
                UnlockRemote(deviceId, i++);
            LockRemote(deviceId, attempt);
        }

        private async void UnlockRemote(byte[] deviceId, int time)
        {
            // The delay is time × ACTION_TIME_MS, and the code after the await resumes on the UI
            // thread, where the flags are read.
            await Task.Delay(time * ACTION_TIME_MS);
            if (RemoteState && !unlockIsDone)
            {
                Reman.Reman.Unlock(UnlockCode, deviceId, serialPort);
            }
        }

        /// <summary>
        /// Still locked when its delay ends means every attempt failed. RemoteState is cleared
        /// first so no pending send acts after this point. Then a lock is sent, the failure text
        /// shows for 500 ms, and a dialog offers to open the settings.
        /// </summary>
        private async void LockRemote(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);
            if (RemoteState && !unlockIsDone)
            {
                RecomEnabled(true);
                RemoteState = false;
                Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 1);
                statusArea_Label.Text = "Unlocking device failed";
                await Task.Delay(500);

                using (DeviceUnlockFail window = new DeviceUnlockFail())
                {
                    window.OnOpenSettings += OpenSettings_Invoke;
                    window.ShowDialog();
                    window.OnOpenSettings -= OpenSettings_Invoke;
                }

                statusArea_Label.Text = DEFAULT_STATUS_AREA;
            }
        }

        /// <summary>
        /// Setting Parent adds the label to parent.Controls, so the panel holds it and no other
        /// reference is kept. TabIndex carries the row index, not tab order.
        /// </summary>
        private static void CreateLabel(string labelName, int pointX, int pointY, int sizeW, int sizeH, string text, Panel parent, int index, bool bold = false)
        {
            MetroFramework.Controls.MetroLabel label = new MetroFramework.Controls.MetroLabel
            {
                AutoSize = true,
                Location = new System.Drawing.Point(pointX, pointY),
                Name = labelName,
                Size = new System.Drawing.Size(sizeW, sizeH),
                Text = text,
                Parent = parent,
                UseCustomForeColor = true,
                UseCustomBackColor = true,
                TabIndex = index
            };
            if (bold)
                label.FontWeight = MetroFramework.MetroLabelWeight.Bold;
        }

        /// <summary>
        /// With anchor true, the box is pinned top-right, so a box placed at width - 100 stays at
        /// the right edge when the panel resizes. Each box's Click goes to CheckParameter.
        /// </summary>
        private static void CreateCheck(string checkName, int pointX, int pointY, int sizeW, int sizeH, string text, Panel parent, bool anchor, bool isChecked, int index)
        {
            MetroFramework.Controls.MetroCheckBox checkBox = new MetroFramework.Controls.MetroCheckBox
            {
                AutoSize = true,
                Location = new System.Drawing.Point(pointX, pointY),
                Name = checkName,
                Size = new System.Drawing.Size(sizeW, sizeH),
                Text = text,
                Parent = parent,
                UseCustomBackColor = true,
                TabIndex = index,
                Cursor = Cursors.Hand
            };
            if (anchor)
                checkBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            if (isChecked)
                checkBox.CheckState = CheckState.Checked;

            checkBox.Click += CheckParameter;
        }
    }
}
