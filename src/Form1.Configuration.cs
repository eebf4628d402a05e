/*
 * Gathers the settings entered in dynamically built panels, turns them into parameter and
 * link-table lists for the chosen device type, writes such lists back into the panels, and saves
 * or loads panel contents as XML. Each row of controls is tied together only by a shared numeric
 * suffix in the control names, such as sendToDeviceCheck3, index3, combo3 and scaleBox3, so every
 * method finds a row's parts by scanning a panel's Controls and comparing names.
 * SetDeviceBtn_Click and RefreshBtn_Click check the serial link, the device type and the selected
 * id, keep the gathered lists in the parameters and entries fields, set IsSetDevice or
 * IsGetDevice, and then start an unlock sequence for mains-powered devices or a signal wait for
 * the rest. RefreshParameters and RefreshLinkTable do the reverse, scaling raw values back to
 * display units. The ImportExport dialog's events are queued back onto the form's thread with
 * BeginInvoke, and Import feeds the parsed XML to FillInbound and FillParameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ProComm.DDF;
using System.IO;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using log4net;
using log4net.Config;
using ProComm.Reman;
using ProComm.API.Common;
using ProComm.LOG2;


namespace ProComm
{
    public partial class Form1 : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Builds one Set_Parameter_struct for each row of the given panel whose send box is
        /// ticked, reading the value from whichever value control the row has: an enum check box
        /// pair, a combo box or a scaled text box. Rows that cannot be read are reported through
        /// NotifyUser and left out. It has no try block, so a label or text that does not parse
        /// throws straight to the caller.
        /// </summary>
        private List<Set_Parameter_struct> ParameterList(Panel parent)
        {
            List<Set_Parameter_struct> parameterList = new List<Set_Parameter_struct>();

            // Each ticked row leads to a further scan of the whole panel, and each scaled row to a
            // third, so the work grows with rows times controls.
            foreach (Control control in parent.Controls)
            {
                // Unticks the select-all box while gathering, because the row ticks it stood for
                // are being consumed.
                if (control.Name == "selectAllCheck")
                {
                    if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;

                }

                // The name must be longer than the 17-character prefix, so the suffix that names
                // the row is never empty.
                if ((control.Name.Length > 17) && (control.Name.Substring(0, 17) == "sendToDeviceCheck") && (control.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                {
                    // Unticked rows are skipped; a ticked row is unticked here, before its value
                    // is read, so it stays unticked even if it later turns out unsendable.
                    if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Unchecked)
                        continue;
                    (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;

                    // The suffix after the prefix, for example "3" from sendToDeviceCheck3, is
                    // what every sibling control of the row carries.
                    string index_num = control.Name.Substring(17, control.Name.Length - 17);
                    uint index = 0, value = 0;

                    // Enum and combo rows keep data type 1; only a scaled text box sets another
                    // type further down.
                    byte Datatype = 1;
                    // A row whose value cannot be read is left out instead of being sent.
                    bool sendable = true;
                    // Walks every control again to find the parts whose names end in this row's
                    // suffix.
                    foreach (Control ctrl in parent.Controls)
                    {
                        if ((ctrl.Name == "index" + index_num) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                        {
                            // The parameter number is the part of the index label's text after its
                            // first 12 characters; a row with no such label is sent with index 0.
                            index = Convert.ToUInt32(ctrl.Text.Substring(12, ctrl.Text.Length - 12));
                        }
                        else if ((ctrl.Name.Length > 10) && (ctrl.Name.Substring(0, ctrl.Name.Length - 1) == "enumValue" + index_num) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                        {
                            // The enum boxes are named "enumValue" + suffix + one digit, and the
                            // checked box's final digit is the value: a checked enumValue31 in row
                            // 3 gives value 1. With neither box checked the value stays 0.
                            if ((ctrl as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                                value = Convert.ToUInt32(ctrl.Name.Substring(ctrl.Name.Length - 1, 1));
                        }
                        else if ((ctrl.Name == "combo" + index_num) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroComboBox)))
                        {
                            // A combo with nothing chosen marks the row unsendable; continue only
                            // moves on to the next control, and the row is dropped after the scan.
                            if ((ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex < 0)
                            {
                                NotifyUser("Parameter " + index.ToString() + " has no value selected");
                                sendable = false;
                                continue;
                            }
                            // The raw value sent is the position of the chosen item in the combo's
                            // list.
                            value = Convert.ToUInt32((ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex);
                        }
                        else if ((ctrl.Name == "scaleBox" + index_num) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroTextBox)))
                        {
                            // All four bounds of the scaled box are read from sibling labels
                            // before the text can be converted.
                            int maxrange = -1;
                            int minrange = -1;
                            int maxvalue = -1;
                            int minvalue = -1;
                            foreach (Control ctrl1 in parent.Controls)
                            {
                                if ((ctrl1.Name == "MinValue" + index_num) && (ctrl1.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                                {
                                    minvalue = Convert.ToInt32(ctrl1.Text);
                                }
                                else if ((ctrl1.Name == "MaxValue" + index_num) && (ctrl1.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                                {
                                    maxvalue = Convert.ToInt32(ctrl1.Text);
                                }

                                if ((ctrl1.Name == "MinRange" + index_num) && (ctrl1.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                                {
                                    minrange = Convert.ToInt32(ctrl1.Text);
                                }
                                if ((ctrl1.Name == "MaxRange" + index_num) && (ctrl1.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                                {
                                    maxrange = Convert.ToInt32(ctrl1.Text);
                                }
                            }
                            // The -1 initial values act as "label not found", so any label that
                            // really shows -1 is treated as missing too. Such a parameter is not
                            // sent.
                            if (!((minrange != -1) && (maxrange != -1) && (minvalue != -1) && (maxvalue != -1)))
                            {
                                NotifyUser("Parameter " + index.ToString() + " has wrong range or scale");
                                sendable = false;
                                continue;
                            }
                            decimal dvalue = 0;
                            // Turns a comma into a dot and parses with the invariant culture, so
                            // "1,5" and "1.5" both read as 1.5 whatever the machine's culture.
                            string ctrText = ctrl.Text.Replace(',', '.');
                            // An empty box sends the minimum, and entries outside
                            // MinValue..MaxValue are clamped to the nearer end. Text that is not a
                            // number makes Convert.ToDecimal throw, and so does "1,000", which
                            // turns into "1.000" and is read as 1.
                            if (ctrText == "")
                                dvalue = minvalue;
                            else if (Convert.ToDecimal(ctrText, CultureInfo.InvariantCulture) < minvalue)
                                dvalue = minvalue;
                            else if (Convert.ToDecimal(ctrText, CultureInfo.InvariantCulture) > maxvalue)
                                dvalue = maxvalue;
                            else
                                dvalue = Convert.ToDecimal(ctrText, CultureInfo.InvariantCulture);

                            // Maps the display value linearly onto the raw range. With MinValue 0,
                            // MaxValue 100, MinRange 0, MaxRange 255 and an entry of 50, it gives
                            // 255 / 100 × 50 + 0 = 127.5, which the cast to uint truncates to 127.
                            // Equal MinValue and MaxValue make the decimal division throw.
                            value = (uint)(((decimal)(maxrange - minrange) / (decimal)(maxvalue - minvalue)) * (dvalue - minvalue) + minrange);

                            // The data type sent with a scaled value comes from the text box's
                            // MaxLength: 3 gives 1, 5 gives 2, 8 gives 3, and any other length
                            // gives 4.
                            if ((ctrl as MetroFramework.Controls.MetroTextBox).MaxLength == 3)
                                Datatype = 1;
                            else if ((ctrl as MetroFramework.Controls.MetroTextBox).MaxLength == 5)
                                Datatype = 2;
                            else if ((ctrl as MetroFramework.Controls.MetroTextBox).MaxLength == 8)
                                Datatype = 3;
                            else
                                Datatype = 4;
                        }
                    }
                    // A row is dropped only after the whole scan, so a NotifyUser message for it
                    // may be followed by other reads of the same row.
                    if (!sendable)
                        continue;
                    // The uint index is narrowed to ushort when the record is built.
                    parameterList.Add(new Set_Parameter_struct((ushort)index, Datatype, value));
                }
            }
            return parameterList;
        }

        /// <summary>
        /// Starts a write to the selected device: it gathers either ticked parameter rows or, when
        /// there are none, ticked link-table rows, keeps them in the parameters and entries fields,
        /// and starts the exchange. Exceptions are logged and then rethrown to the caller.
        /// </summary>
        private void SetDeviceBtn_Click(object sender, EventArgs e)
        {
            try
            {
                LogHelper.StoreLog("Set device button is clicked", "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "SetDeviceBtn_Click");
                // Moves the focus away from the input boxes before their text is read.
                statusArea_Label.Focus();

                // Nothing happens without a serial connection, a chosen device type and a selected
                // id; these checks come before any row is unticked.
                if (!IsSerialConnected())
                    return;

                if (deviceTypeBox.SelectedIndex < 0)
                    return;

                byte[] id = GetSelectedId();
                if (id == null)
                    return;

                // Parameters take priority: link-table rows are gathered only when no parameter
                // row is ticked, so both kinds are never written in one click.
                parameters = ParameterList(mPanelDeviceConfiguration);
                // Entries of an earlier set are not kept: a parameter set writes no link rows.
                entries = null;
                // With neither kind of row ticked, nothing is started and IsSetDevice stays
                // unchanged.
                if ((parameters == null) || (parameters.Count == 0))
                {
                    entries = SetLinkTableEntry();
                    if ((entries == null) || (entries.Count == 0))
                        return;
                }

                // The flag is set before the exchange starts, so whatever runs when the device
                // answers sees that a write is pending.
                IsSetDevice = true;
                // Mains-powered devices get an unlock sequence started right away; other devices
                // are waited for with StartWaitingSignal.
                if (Devices[deviceTypeBox.SelectedIndex].IsMainsPowered == true)
                    StartUnlockSetDevice(id, 3);
                else
                    StartWaitingSignal(id);
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "SetDeviceBtn_Click");
                throw ex;
            }
        }

        /// <summary>
        /// Builds one Set_LinkTable_struct for each ticked row of the inbound panel from its index
        /// label, device id box, EEP combo and channel box. Rows with a short id, no EEP chosen or
        /// an EEP item shorter than 8 characters are skipped without notice. Exceptions are logged
        /// and rethrown.
        /// </summary>
        private List<Set_LinkTable_struct> SetLinkTableEntry()
        {
            try
            {
                List<Set_LinkTable_struct> linkTable = new List<Set_LinkTable_struct>();

                foreach (Control control in mPanelInbound.Controls)
                {
                    // As in ParameterList, the select-all box is unticked because the ticks it
                    // stood for are being consumed.
                    if (control.Name.Equals("selectAllCheck", StringComparison.Ordinal))
                    {
                        if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                            (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                    }

                    if ((control.Name.Length > 17) && (control.Name.Substring(0, 17) == "sendToDeviceCheck") && (control.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                    {
                        if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Unchecked)
                            continue;
                        (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;

                        // The row suffix links the send box to index, boundBox, boundeep and
                        // boundChannel controls with the same ending.
                        string index_num = control.Name.Substring(17, control.Name.Length - 17);
                        byte index = 0, deviceChannel = 0;
                        // A row whose panel has no id box or no EEP combo is sent with all-zero
                        // bytes for that field.
                        byte[] deviceId = new byte[4];
                        byte[] eep = new byte[3];
                        bool sendable = true;
                        foreach (Control ctrl in mPanelInbound.Controls)
                        {
                            if ((ctrl.Name == "index" + index_num) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                            {
                                // The index label holds the entry number alone; Convert.ToByte
                                // throws on text that is not a number from 0 to 255.
                                index = Convert.ToByte(ctrl.Text);
                            }
                            else if ((ctrl.Name == "boundBox" + index_num) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroTextBox)))
                            {
                                // An id needs at least 8 characters; a shorter one drops the row,
                                // and break ends the scan of its controls early.
                                if (ctrl.Text.Length < 8)
                                {
                                    sendable = false;
                                    break;
                                }
                                // The id text is turned into bytes by ConvertStr.ToByteArray.
                                deviceId = ConvertStr.ToByteArray(ctrl.Text);
                            }
                            else if ((ctrl.Name == "boundeep" + index_num) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroComboBox)))
                            {
                                // An enabled EEP combo must have a choice, and its first 8
                                // characters with the dashes removed are converted; an item
                                // starting "A5-02-05" gives "A50205".
                                if (ctrl.Enabled)
                                {
                                    if ((ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex < 0)
                                    {
                                        sendable = false;
                                        break;
                                    }
                                    if ((ctrl as MetroFramework.Controls.MetroComboBox).SelectedItem.ToString().Length >= 8)
                                        eep = ConvertStr.ToByteArray((ctrl as MetroFramework.Controls.MetroComboBox).SelectedItem.ToString().Substring(0, 8).Replace("-", ""));
                                    else
                                    {
                                        sendable = false;
                                        break;
                                    }
                                        
                                }
                                else
                                {
                                    // A disabled EEP combo still lets the row be sent, with three
                                    // zero bytes as its EEP.
                                    eep[0] = 0;
                                    eep[1] = 0;
                                    eep[2] = 0;
                                }
                            }
                            else if ((ctrl.Name == "boundChannel" + index_num) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroTextBox)))
                            {
                                // An empty channel box sends channel 0; otherwise the text is
                                // padded to two characters, so "5" becomes "05", and the first
                                // converted byte is used.
                                if (ctrl.Text.Length < 1)
                                    deviceChannel = 0;
                                else
                                    deviceChannel = ConvertStr.ToByteArray(ctrl.Text.PadLeft(2, '0'))[0];
                            }
                        }
                        // Rows cut short by a failed check are dropped here, after the scan has
                        // ended.
                        if (!sendable)
                            continue;
                        linkTable.Add(new Set_LinkTable_struct(index, deviceId, eep, deviceChannel));
                    }
                }
                return linkTable;
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "SetLinkTableEntry");
                throw ex;
            }
        }

        /// <summary>
        /// Writes each given link-table entry into the inbound row whose suffix equals the entry's
        /// Index: the id as eight hex digits, the EEP as a combo choice and the channel as two hex
        /// digits. Exceptions are logged and rethrown.
        /// </summary>
        private void RefreshLinkTable(List<Reman.Set_LinkTable_struct> entries)
        {
            try
            {
                // Without a chosen device type there is no EEP list to match against, so nothing
                // is written.
                if (deviceTypeBox.SelectedIndex < 0)
                    return;
                string index = string.Empty;

                foreach (Reman.Set_LinkTable_struct e in entries)
                {
                    index = e.Index.ToString();

                    foreach (Control ctrl in mPanelInbound.Controls)
                    {
                        if ((ctrl.Name == "boundBox" + index) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroTextBox)))
                        {
                            // Each of the four id bytes is shown as two uppercase hex digits,
                            // giving the 8-character form SetLinkTableEntry requires.
                            ctrl.Text = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", e.DeviceId[0], e.DeviceId[1], e.DeviceId[2], e.DeviceId[3]);
                        }
                        else if ((ctrl.Name == "boundeep" + index) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroComboBox)))
                        {
                            int i = 0;
                            bool found = false;
                            // The position of the matching entry in the device's RxEEPs list is
                            // used as the combo index, so the combo's items must be in the same
                            // order as RxEEPs.
                            foreach (ProComm.DDF.EepStruct ee in Devices[deviceTypeBox.SelectedIndex].RxEEPs)
                            {
                                if ((ee.Rorg == e.Eep[0]) && (ee.Func == e.Eep[1]) && (ee.Type == e.Eep[2]))
                                {
                                    (ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex = i;
                                    found = true;
                                    break;
                                }
                                i++;
                            }
                            // An EEP the device does not list clears the combo, which leaves the
                            // row unsendable until a choice is made.
                            if (!found)
                                (ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex = -1;
                        }
                        else if ((ctrl.Name == "boundChannel" + index) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroTextBox)))
                        {
                            // The channel is shown as two hex digits, so channel 10 shows as "0A".
                            ctrl.Text = String.Format("{0:X2}", e.Channel);
                        }
                    }

                    // Every ticked send box in the panel is unticked once for each entry; with an
                    // empty list none are touched.
                    foreach (Control ctrl in mPanelInbound.Controls)
                    {
                        if ((ctrl.Name.Length > 17) && (ctrl.Name.Substring(0, 17) == "sendToDeviceCheck") && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                        {
                            if ((ctrl as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                                (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "RefreshLinkTable");
                throw ex;
            }
        }

        /// <summary>
        /// Writes each given parameter into the panel row whose suffix equals its Index: raw 0 or 1
        /// ticks the matching enum box and unticks the other, a combo gets the raw value as its
        /// selected position, and a scaled box gets the raw value turned back into display units.
        /// Exceptions are logged and rethrown.
        /// </summary>
        private void RefreshParameters(List<Reman.Set_Parameter_struct> parameters, Panel parent)
        {
            String index = String.Empty;
            String enum_0 = String.Empty;
            String enum_1 = String.Empty;
            try
            {
                foreach (Reman.Set_Parameter_struct ps in parameters)
                {
                    index = ps.Index.ToString();
                    // Value 0 ticks enumValue{index}0 and unticks enumValue{index}1; value 1 does
                    // the opposite.
                    if (ps.Value == 0)
                    {
                        enum_0 = "0";
                        enum_1 = "1";
                    }
                    else if (ps.Value == 1)
                    {
                        enum_0 = "1";
                        enum_1 = "0";
                    }
                    else
                        enum_0 = "x";

                    foreach (Control ctrl in parent.Controls)
                    {
                        if ((ctrl.Name == "enumValue" + index + enum_0) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                        {
                            (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Checked;
                        }
                        if ((ctrl.Name == "enumValue" + index + enum_1) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                        {
                            (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                        }

                        // The raw value is taken as the combo position, the inverse of what
                        // ParameterList sends.
                        if ((ctrl.Name == "combo" + index) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroComboBox)))
                        {
                            (ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex = (int)ps.Value;
                        }

                        if ((ctrl.Name == "scaleBox" + index) && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroTextBox)))
                        {
                            // These bounds start at 0, so a missing label usually shows up as
                            // equal bounds in the check below.
                            int maxrange = 0;
                            int minrange = 0;
                            int maxvalue = 0;
                            int minvalue = 0;

                            foreach (Control ctrl1 in parent.Controls)
                            {
                                if ((ctrl1.Name == "MinValue" + index) && (ctrl1.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                                {
                                    minvalue = Convert.ToInt32(ctrl1.Text);
                                }
                                else if ((ctrl1.Name == "MaxValue" + index) && (ctrl1.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                                {
                                    maxvalue = Convert.ToInt32(ctrl1.Text);
                                }

                                if ((ctrl1.Name == "MinRange" + index) && (ctrl1.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                                {
                                    minrange = Convert.ToInt32(ctrl1.Text);
                                }
                                if ((ctrl1.Name == "MaxRange" + index) && (ctrl1.GetType() == typeof(MetroFramework.Controls.MetroLabel)))
                                {
                                    maxrange = Convert.ToInt32(ctrl1.Text);
                                }
                            }

                            // Equal bounds would divide by zero, so the parameter is only logged
                            // and its box keeps its text.
                            if ((minrange == maxrange) || (minvalue == maxvalue))
                            {
                                LogHelper.StoreLog("The parametre " + ps.Index.ToString() + " has wrong scale or range", "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "RefreshParameters");
                                break;
                            }
                            // Inverts the mapping used when sending: with MinRange 0, MaxRange
                            // 255, MinValue 0 and MaxValue 100, raw 255 gives 255 × 100 / 255 + 0
                            // = 100.
                            int value = (int)(((ps.Value - minrange) * (maxvalue - minvalue)) / (maxrange - minrange)) + minvalue;
                            ctrl.Text = value.ToString();
                        }
                    }

                    // Unticks the send boxes so that values just read back are not sent again by
                    // mistake.
                    foreach (Control ctrl in parent.Controls)
                    {
                        if ((ctrl.Name.Length > 17) && (ctrl.Name.Substring(0, 17) == "sendToDeviceCheck") && (ctrl.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                        {
                            if ((ctrl as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                                (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "RefreshParameters");
                throw ex;
            }
        }

        /// <summary>
        /// Starts a read of the selected device after clearing every send and select-all tick in
        /// the configuration, inbound and outbound panels, so the values that come back are not
        /// taken as pending changes.
        /// </summary>
        private void RefreshBtn_Click(object sender, EventArgs e)
        {
            LogHelper.StoreLog("Refresh button is clicked", "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "RefreshBtn_Click");
            // Moves the focus to the grid before the ticks are cleared.
            metroGrid1.Focus();
            if (!IsSerialConnected())
                return;

            if (deviceTypeBox.SelectedIndex < 0)
                return;
            // A row must be selected in metroGrid1 as well as a device type; otherwise the click
            // does nothing.
            if (metroGrid1.SelectedRows.Count == 0)
                return;
            // The same clearing is repeated for each of the three panels; both select-all names,
            // selectAllCheck and selectAll, are handled.
            foreach (Control control in mPanelDeviceConfiguration.Controls)
            {
                if ((control.Name.Length > 17) && (control.Name.Substring(0, 17) == "sendToDeviceCheck") && (control.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                {
                    if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                }
                else if ((control.Name == "selectAllCheck") || (control.Name == "selectAll"))
                {
                    if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                }
            }

            foreach (Control control in mPanelInbound.Controls)
            {
                if ((control.Name.Length > 17) && (control.Name.Substring(0, 17) == "sendToDeviceCheck") && (control.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                {
                    if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                }
                else if ((control.Name == "selectAllCheck") || (control.Name == "selectAll"))
                {
                    if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                }
            }

            foreach (Control control in mPanelOutbound.Controls)
            {
                if ((control.Name.Length > 17) && (control.Name.Substring(0, 17) == "sendToDeviceCheck") && (control.GetType() == typeof(MetroFramework.Controls.MetroCheckBox)))
                {
                    if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                }
                else if ((control.Name == "selectAllCheck") || (control.Name == "selectAll"))
                {
                    if ((control as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (control as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                }
            }

            // A null id ends the click after the ticks have already been cleared.
            byte[] id = GetSelectedId();
            if (id == null)
                return;

            // IsGetDevice marks a pending read, and the mains-powered choice works as in
            // SetDeviceBtn_Click.
            IsGetDevice = true;
            if (Devices[deviceTypeBox.SelectedIndex].IsMainsPowered == true)
                StartUnlockGetDevice(id, 3);
            else
                StartWaitingSignal(id);
        }

        /// <summary>
        /// Opens the import/export dialog modally, telling it whether the chosen device type is
        /// mains-powered.
        /// </summary>
        private void ImportExportBtn_Click(object sender, EventArgs e)
        {
            metroGrid1.Focus();
            if (deviceTypeBox.SelectedIndex < 0)
                return;
            bool isMain = false;
            LogHelper.StoreLog("Import/Expport button was clicked", "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "ImportExportBtn_Click");
            if (Devices[deviceTypeBox.SelectedIndex].IsMainsPowered == true)
                isMain = true;
            // The using block disposes the dialog once ShowDialog returns.
            using (ImportExport export = new ImportExport(isMain))
            {

                // The handlers are attached only while the dialog is shown.
                export.OnExport += new ImportExport.Export(Export_Invoke);
                export.OnImport += new ImportExport.Import(Import_Invoke);
                export.ShowDialog();

                // A new delegate for the same method on the same form compares equal, so these
                // lines remove the handlers added above.
                export.OnExport -= new ImportExport.Export(Export_Invoke);
                export.OnImport -= new ImportExport.Import(Import_Invoke);
            }
        }

        /// <summary>
        /// Queues Import onto the form's thread and returns at once, so the dialog's event does not
        /// run the import itself.
        /// </summary>
        private void Import_Invoke()
        {
            try
            {
                // BeginInvoke only posts the call; the catch below sees errors in posting, not in
                // Import, which handles its own.
                this.BeginInvoke(new Action(() =>
                {
                    Import();
                }));
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "Import_Invoke");
                MessageBox.Show(ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Queues Export with the dialog's include flag onto the form's thread, in the same way as
        /// Import_Invoke.
        /// </summary>
        private void Export_Invoke(bool include)
        {
            try
            {
                this.BeginInvoke(new Action(() =>
                {
                    Export(include);
                }));
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message, "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "Export_Invoke");
                MessageBox.Show(ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets the user pick an XML file, reads it as an Export_struct, and fills the inbound
        /// panel and then the configuration panel from it. A cancelled dialog leaves the panels
        /// untouched.
        /// </summary>
        private void Import()
        {
            try
            {
                Export_struct export = new Export_struct();

                // The serializer is built from the Export_struct type, so the file's elements must
                // match that type's XML shape.
                XmlSerializer serializer = new XmlSerializer(export.GetType());
                Stream stream;
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Title = "Browse XML Files";
                openFileDialog.DefaultExt = "xml";
                openFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
                openFileDialog.FilterIndex = 1;
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.Multiselect = false;
                // The read-only box is shown already ticked; the file is only read.
                openFileDialog.ReadOnlyChecked = true;
                openFileDialog.ShowReadOnly = true;
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                if (openFileDialog.FileName != "")
                {
                    // OpenFile returns a stream on the chosen file, which the using block closes
                    // before the panels are filled.
                    if ((stream = openFileDialog.OpenFile()) != null)
                    {
                        using (stream)
                        {
                            export = (Export_struct)serializer.Deserialize(stream);
                        }
                        // Link rows are filled before parameters, and FillParameter returns early
                        // when the file was saved for another device type.
                        FillInbound(export.Inbound);
                        FillParameter(export.parameter, mPanelDeviceConfiguration);
                    }
                }


            }
            catch (Exception ex)
            {
                // Errors are logged and shown in the notice line; a file that fails while being
                // applied can still leave the form partly filled.
                LogHelper.StoreLogError(ex.Message, "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\Form1.cs", "Import");
                NotifyUser("The file could not be imported");
            }
        }

        /// <summary>
        /// Copies saved parameter entries into the panel by position: the n-th entry goes to the
        /// row with suffix n. The file must name the chosen device type and hold at least one
        /// entry. Values are set as saved; ranges are applied only when sending.
        /// </summary>
        private void FillParameter(Parameter parameter, Panel parent)
        {
            if (deviceTypeBox.SelectedIndex < 0)
                return;

            // The file's name must equal the text of the chosen device type, which is what
            // ExportParameter stores.
            if ((parameter.Name != deviceTypeBox.SelectedItem.ToString()) || (parameter.Data.Count == 0))
                return;

            byte index = 0;
            foreach (ParameterData param in parameter.Data)
            {
                foreach (Control ctrl in parent.Controls)
                {
                    // A "check" entry with value "0" ticks box 0, "1" ticks box 1, and any other
                    // value unticks both.
                    if ((ctrl.Name == "enumValue" + index.ToString() + "0") && (param.type == "check"))
                    {
                        if (param.value == "0")
                            (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Checked;
                        else
                            (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                    }
                    else if ((ctrl.Name == "enumValue" + index.ToString() + "1") && (param.type == "check"))
                    {
                        if (param.value == "1")
                            (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Checked;
                        else
                            (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                        // The scan for this entry stops at box 1, so box 0 must come before box 1
                        // in the panel's Controls order to be set.
                        break;
                    }
                    else if ((ctrl.Name == "combo" + index.ToString()) && (param.type == "combo"))
                    {
                        (ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex = Convert.ToInt32(param.value);
                        break;
                    }
                    else if ((ctrl.Name == "scaleBox" + index.ToString()) && (param.type == "text"))
                    {
                        // Text is copied unchanged; clamping to MinValue and MaxValue happens in
                        // ParameterList when sending.
                        ctrl.Text = param.value;
                        break;
                    }
                }
                index++;
            }

            // Unticks every send box after filling, so imported values are sent only after the
            // user ticks their rows.
            foreach (Control ctrl in parent.Controls)
            {
                if ((ctrl.Name.Length > 17) && (ctrl.Name.Substring(0, 17) == "sendToDeviceCheck"))
                {
                    if ((ctrl as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                }
            }

        }

        /// <summary>
        /// Copies saved link entries into the inbound panel by position, the n-th entry into the
        /// row with suffix n, and unticks every send box afterwards.
        /// </summary>
        private void FillInbound(List<Inbound> inboundEntries)
        {
            byte index = 0;
            if (deviceTypeBox.SelectedIndex < 0)
                return;

            foreach (Inbound inbound in inboundEntries)
            {
                foreach (Control ctrl in mPanelInbound.Controls)
                {
                    if ((ctrl.Name == "boundBox" + index.ToString()))
                    {
                        // Id and channel text go into their boxes as saved, without checks;
                        // SetLinkTableEntry checks them when sending.
                        ctrl.Text = inbound.DeviceId;

                    }
                    else if ((ctrl.Name == "boundChannel" + index.ToString()))
                    {
                        ctrl.Text = inbound.Channel;
                    }
                    else if ((ctrl.Name == "boundeep" + index.ToString()))
                    {
                        // An enabled EEP combo selects the first item whose first 8 characters
                        // equal the saved EEP text, dashes included; no match, or a disabled
                        // combo, clears the choice.
                        if (ctrl.Enabled)
                        {
                            int i = 0;
                            bool found = false;
                            foreach (var item in (ctrl as MetroFramework.Controls.MetroComboBox).Items)
                            {
                                if ((item != null) && (item.ToString().Length >= 8))
                                    if (item.ToString().Substring(0, 8) == inbound.Eep)
                                    {
                                        (ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex = i;
                                        found = true;
                                        break;
                                    }
                                i++;
                            }
                            if (!found)
                                (ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex = -1;
                        }
                        else
                            (ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex = -1;
                    }
                }
                index++;
            }

            // Unticks the send boxes so imported rows are not sent until the user ticks them.
            foreach (Control ctrl in mPanelInbound.Controls)
            {
                if ((ctrl.Name.Length > 17) && (ctrl.Name.Substring(0, 17) == "sendToDeviceCheck"))
                {
                    if ((ctrl as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                        (ctrl as MetroFramework.Controls.MetroCheckBox).CheckState = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Builds the Parameter that Export saves for the configuration panel: the device type
        /// name, and for each of ParametersCount rows, in order, a type and a value taken from the
        /// first matching control of that row.
        /// </summary>
        private Parameter ExportParameter(Panel parent)
        {
            ParameterData param = new ParameterData();
            Parameter parameter = new Parameter("");

            // With no device type chosen, the result has an empty name and no entries, which
            // FillParameter rejects on import.
            if (deviceTypeBox.SelectedIndex < 0)
                return parameter;

            // The device type text becomes the name FillParameter later compares against.
            parameter.Name = deviceTypeBox.SelectedItem.ToString();
            // Entries are stored by position, matching the suffix-based lookup in FillParameter.
            for (int index = 0; index < ParametersCount; index++)
            {

                foreach (Control ctrl in parent.Controls)
                {
                    if ((ctrl.Name == "enumValue" + index.ToString() + "0"))
                    {
                        // An enum row is saved as "0" when box 0 is ticked and "1" otherwise, the
                        // values FillParameter turns back into ticks.
                        param.type = "check";
                        if ((ctrl as MetroFramework.Controls.MetroCheckBox).CheckState == CheckState.Checked)
                            param.value = "0";
                        else
                            param.value = "1";

                        break;
                    }
                    else if ((ctrl.Name == "combo" + index.ToString()))
                    {
                        param.type = "combo";
                        // A combo with no choice saves "-1", which FillParameter sets back as no
                        // selection.
                        param.value = (ctrl as MetroFramework.Controls.MetroComboBox).SelectedIndex.ToString();
                        break;

                    }

                    else if ((ctrl.Name == "scaleBox" + index.ToString()))
                    {
                        param.type = "text";
                        // The box text is saved as typed, without clamping or number parsing.
                        param.value = ctrl.Text;
                        break;
                    }

                }
                parameter.Data.Add(param);
            }

            return parameter;
        }
    }
}
