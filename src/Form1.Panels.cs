/*
 * Builds and runs the form's parameter panels: the device configuration, inbound and outbound
 * panels are filled at run time with check boxes, text boxes, combo boxes and thin line panels.
 * These controls find each other only by name, as a fixed prefix plus a row suffix, so editing a
 * field or picking a value can tick that row's "sendToDeviceCheck" box. Each load runs as an async
 * loop that queues one control-building callback per entry onto the UI thread, reports progress
 * and then raises a private event. The handler for that event removes itself and re-enables the
 * section buttons. The rest covers grid selection, which starts a reload for another product, the
 * remote-learn and waiting-for-signal countdowns, short status messages and a delayed device lock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ProComm.DDF;
using ProComm.Reman;
using ProComm.API;
using ProComm.HAL;
using MetroFramework.Controls;
using log4net;
using ProComm.LOG2;

namespace ProComm
{
    public partial class Form1 : MetroFramework.Forms.MetroForm
    {
        #region Private Function

        /// <summary>
        /// Handles a check box changing on a parameter panel, choosing by the parent panel's name
        /// and then the box's name. Select-all boxes copy their state to every send check. On the
        /// device configuration panel, any other box is treated as half of an "enumValue" pair and
        /// flips its partner. Check boxes on other panels do nothing here.
        /// </summary>
        private static void CheckParameter(object sender, EventArgs e)
        {
            MetroCheckBox mCheckbox = (MetroCheckBox)sender;
            switch (mCheckbox.Parent.Name)
            {
                case "mPanelDeviceConfiguration":
                    switch (mCheckbox.Name)
                    {
                        case "selectAllCheck":
                            foreach (Control mControl in mCheckbox.Parent.Controls)
                            {
                                // "sendToDeviceCheck" is 17 characters long, so a name must be
                                // longer than that to carry a row suffix; the select-all box
                                // itself is skipped.
                                if (mControl.Name.Length > 17 && mControl != mCheckbox)
                                    if (mControl.Name.Substring(0, 17) == "sendToDeviceCheck" &&
                                        mControl.GetType() == typeof(MetroCheckBox))
                                    {
                                        (mControl as MetroCheckBox).CheckState = mCheckbox.CheckState;
                                    }
                            }
                            break;
                        // Partner boxes share every character of their name except the last one,
                        // for example "enumValue30" and "enumValue31". Checking one unchecks the
                        // other and the reverse, so the pair acts as a two-way choice. An
                        // indeterminate state changes nothing, and only the first partner found is
                        // handled.
                        default:
                            foreach (Control mControl in mCheckbox.Parent.Controls)
                            {
                                if (mControl.Name.Length > 9 && mControl != mCheckbox)
                                    if (mControl.Name.Substring(0, 9) == "enumValue")
                                    {
                                        if (mControl.Name.Substring(0, mControl.Name.Length - 1) ==
                                            mCheckbox.Name.Substring(0, mCheckbox.Name.Length - 1) &&
                                            mControl.GetType() == typeof(MetroCheckBox))
                                        {
                                            if (mCheckbox.CheckState == CheckState.Checked)
                                                (mControl as MetroCheckBox).CheckState = CheckState.Unchecked;
                                            else if (mCheckbox.CheckState == CheckState.Unchecked)
                                                (mControl as MetroCheckBox).CheckState = CheckState.Checked;
                                            // The changed choice also ticks the row's send box.
                                            // The row is the name without the 9-character
                                            // "enumValue" prefix and without its last character,
                                            // so "enumValue31" gives row "3" and matches
                                            // "sendToDeviceCheck3". The send box is only ever
                                            // checked here, never unchecked.
                                            foreach (Control sendControl in mCheckbox.Parent.Controls)
                                            {
                                                if (sendControl.Name.Length > 17 && sendControl != mControl)
                                                    if (sendControl.Name.Substring(0, 17) == "sendToDeviceCheck" &&
                                                        sendControl.GetType() == typeof(MetroCheckBox))
                                                    {
                                                        string sendRow = sendControl.Name.Substring(17, sendControl.Name.Length - 17);
                                                        string choiceRow = mControl.Name.Substring(9, mControl.Name.Length - 10);
                                                        if (sendRow == choiceRow)
                                                        {
                                                            if ((sendControl as MetroCheckBox).CheckState == CheckState.Unchecked)
                                                                (sendControl as MetroCheckBox).CheckState = CheckState.Checked;
                                                            break;
                                                        }
                                                    }
                                            }
                                            break;
                                        }
                                    }
                            }
                            break;
                    }
                    break;
                case "mPanelInbound":
                case "mPanelOutbound":
                    // The inbound and outbound panels accept either select-all name. Check boxes
                    // with other names on these panels are handled by other code.
                    if (mCheckbox.Name == "selectAllCheck" || mCheckbox.Name == "selectAll")
                    {
                        foreach (Control mControl in mCheckbox.Parent.Controls)
                        {
                            if (mControl.Name.Length > 17 && mControl != mCheckbox)
                                if (mControl.Name.Substring(0, 17) == "sendToDeviceCheck" &&
                                    mControl.GetType() == typeof(MetroCheckBox))
                                {
                                    (mControl as MetroCheckBox).CheckState = mCheckbox.CheckState;
                                }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws a separator as a small bordered Panel in a fixed blue. It is not returned; setting
        /// Parent adds it to the parent's Controls, which is how it can later be found by name. It
        /// anchors left, right and top, so it stretches with the panel's width.
        /// </summary>
        private static void CreateLine(string lineName, int pointX, int pointY, int sizeW, int sizeH, Panel parent)
        {
            Panel line = new Panel
            {
                Location = new System.Drawing.Point(pointX, pointY),
                Name = lineName,
                Size = new System.Drawing.Size(sizeW, sizeH),
                Parent = parent,
                Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right),
                BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle,
                BackColor = Color.FromArgb(64, 126, 201)
            };
        }

        /// <summary>
        /// Adds an upper-casing text box to the panel and wires it to the checks that belong to
        /// that panel, chosen by the panel's name. A parent with any other name gets a box with no
        /// key filter and no change handler. The tall flag only enlarges the font.
        /// </summary>
        private static void CreateTextBox(string boxName, int pointX, int pointY, int sizeW, int sizeH, string boxText, int maxLength, Panel parent, int index, bool tall = false)
        {
            MetroTextBox box = new MetroTextBox
            {
                Location = new System.Drawing.Point(pointX, pointY),
                Name = boxName,
                Size = new System.Drawing.Size(sizeW, sizeH),
                Parent = parent,
                Lines = new string[] { boxText },
                Text = boxText,
                MaxLength = maxLength,
                UseCustomBackColor = true,
                BackColor = Color.White,
                CharacterCasing = CharacterCasing.Upper,
                TabIndex = index
            };
            if(tall) box.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            // Configuration boxes take decimal input and are range-checked; inbound and outbound
            // boxes take hex input and drive the row's send check.
            switch (parent.Name)
            {
                case "mPanelDeviceConfiguration":
                    box.KeyDown += new KeyEventHandler(CheckDecParameter);
                    box.TextChanged += new EventHandler(TextChange_DeviceConfiguration);
                    break;
                case "mPanelOutbound":
                case "mPanelInbound":
                    box.KeyDown += new KeyEventHandler(CheckHexParameter);
                    box.TextChanged += new EventHandler(TextChange_InOutbound);
                    break;
            }
        }

        private static void CheckDecParameter(object sender, KeyEventArgs e)
        {
            Common.CheckDecInput(sender, e);
        }

        private static void CheckHexParameter(object sender, KeyEventArgs e)
        {
            Common.CheckHexInput(sender, e);
        }

        /// <summary>
        /// Keeps an inbound or outbound row's send box in step with whether its fields are
        /// complete. The row comes from the box's name after the "boundBox" (8 characters) or
        /// "boundChannel" (12 characters) prefix, so "boundBox5" gives row "5". Boxes with any
        /// other name are ignored.
        /// </summary>
        private static void TextChange_InOutbound(object sender, EventArgs e)
        {
            string boxLine = "";
            MetroTextBox box = (MetroTextBox)sender;
            if (box.Name.Length > 8 && box.Name.Substring(0, 8) == "boundBox")
                boxLine = box.Name.Substring(8, box.Name.Length - 8);
            else if (box.Name.Length > 12 && box.Name.Substring(0, 12) == "boundChannel")
                boxLine = box.Name.Substring(12, box.Name.Length - 12);
            else return;
            bool check = CheckFieldsBound(box, boxLine);
            foreach (Control c in box.Parent.Controls)
            {
                if (c.Name == ("sendToDeviceCheck" + boxLine) && c.GetType() == typeof(MetroCheckBox))
                {
                    // Complete fields check the send box and incomplete ones uncheck it, so
                    // erasing a character deselects the row again.
                    if (check)
                    {
                        if ((c as MetroCheckBox).CheckState == CheckState.Unchecked)
                            (c as MetroCheckBox).CheckState = CheckState.Checked;
                    }
                    else
                    {
                        if ((c as MetroCheckBox).CheckState == CheckState.Checked)
                            (c as MetroCheckBox).CheckState = CheckState.Unchecked;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Reports whether a row is complete: its "boundBox" needs at least 8 characters and its
        /// "boundChannel" at least 2. For example, "0A1B2C3D" with "01" passes, while "0A1B2C3"
        /// fails. A field that is missing from the panel counts as complete.
        /// </summary>
        private static bool CheckFieldsBound(MetroTextBox box, string boxLine)
        {
            if (box == null)
                return false;
            foreach (Control c in box.Parent.Controls)
            {
                if (c.Name == ("boundBox" + boxLine) && c.GetType() == typeof(MetroTextBox))
                {
                    if ((c as MetroTextBox).Text.Length < 8)
                        return false;
                }
                else if (c.Name == ("boundChannel" + boxLine) && c.GetType() == typeof(MetroTextBox))
                {
                    if ((c as MetroTextBox).Text.Length < 2)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range-checks a configuration "scaleBox" against the integer texts of the row's
        /// "MinValue" and "MaxValue" labels. It ticks the row's send box before any check, so even
        /// an out-of-range entry selects the row. A failed entry turns the box light pink and turns
        /// the label of the bound it broke red.
        /// </summary>
        private static void TextChange_DeviceConfiguration(object sender, EventArgs e)
        {
            try
            {
                MetroTextBox box = (MetroTextBox)sender;
                string line = "";
                int min = 0;
                int max = 0;
                
                MetroLabel minLabel = null;
                MetroLabel maxLabel = null;
                if (box.Name.Length > 8 && box.Name.Substring(0, 8) == "scaleBox")
                    line = box.Name.Substring(8, box.Name.Length - 8);
                else return;
                // When a label is missing, its bound stays 0, so with no max label any positive
                // entry counts as too large.
                foreach (Control c in box.Parent.Controls)
                {
                    if (c.Name == ("sendToDeviceCheck" + line) && c.GetType() == typeof(MetroCheckBox))
                    {
                        if ((c as MetroCheckBox).CheckState == CheckState.Unchecked)
                            (c as MetroCheckBox).CheckState = CheckState.Checked;
                    }
                    else if (c.Name == ("MinValue" + line) && c.GetType() == typeof(MetroLabel))
                    {
                        min = Convert.ToInt32(c.Text);
                        minLabel = c as MetroLabel;
                    }
                    else if (c.Name == ("MaxValue" + line) && c.GetType() == typeof(MetroLabel))
                    {
                        max = Convert.ToInt32(c.Text);
                        maxLabel = c as MetroLabel;
                    }
                }
                // An empty box, or a lone minus sign while a negative number is being typed, is
                // flagged against the minimum.
                if (box.Text == null || box.Text == "" || box.Text == "-")
                {
                    box.BackColor = Color.LightPink;
                    if(minLabel != null)
                        minLabel.ForeColor = Color.Red;
                    if (maxLabel != null)
                        maxLabel.ForeColor = Color.Black;
                }
                else if (Convert.ToInt32(box.Text) > max)
                {
                    box.BackColor = Color.LightPink;
                    if (minLabel != null)
                        minLabel.ForeColor = Color.Black;
                    if (maxLabel != null)
                        maxLabel.ForeColor = Color.Red;
                }
                else if (Convert.ToInt32(box.Text) < min)
                {
                    box.BackColor = Color.LightPink;
                    if (minLabel != null)
                        minLabel.ForeColor = Color.Red;
                    if (maxLabel != null)
                        maxLabel.ForeColor = Color.Black;
                }
                else
                {
                    box.BackColor = Color.White;
                    if (minLabel != null)
                        minLabel.ForeColor = Color.Black;
                    if (maxLabel != null)
                        maxLabel.ForeColor = Color.Black;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Adds a hand-cursor combo box with a 100-pixel drop-down. When enable is false it is
        /// disabled and shows "No EEP defined" in place of "-Select-". Only combos on the device
        /// configuration panel get the handler that ticks the row's send box.
        /// </summary>
        private static void CreateCombo(string boxName, int pointX, int pointY, int sizeW, int sizeH, Panel parent, int index, bool enable = true)
        {
            MetroComboBox box = new MetroComboBox
            {
                Location = new System.Drawing.Point(pointX, pointY),
                Name = boxName,
                Size = new System.Drawing.Size(sizeW, sizeH),
                Parent = parent,
                TabIndex = index,
                Cursor = Cursors.Hand,
                PromptText = "-Select-",
                DropDownHeight = 100
            };
            if (!enable)
            {
                box.Enabled = false;
                box.PromptText = "No EEP defined";
            }
            if (parent.Name == "mPanelDeviceConfiguration")
                box.SelectedIndexChanged += new EventHandler(IndexChanged_DeviceConfiguration);
        }

        /// <summary>
        /// Ticks the send box of the row named after the "combo" prefix, so "combo2" matches
        /// "sendToDeviceCheck2". It only ever checks the box and stops at the first match.
        /// </summary>
        private static void IndexChanged_DeviceConfiguration(object sender, EventArgs e)
        {
            string boxLine = "";
            MetroComboBox box = (MetroComboBox)sender;
            if (box.Name.Length > 5 && box.Name.Substring(0, 5) == "combo")
                boxLine = box.Name.Substring(5, box.Name.Length - 5);
            else return;
            if (box.Parent.Name == "mPanelDeviceConfiguration")
            {
                foreach (Control c in box.Parent.Controls)
                {
                    if (c.Name == ("sendToDeviceCheck" + boxLine) && c.GetType() == typeof(MetroCheckBox))
                    {
                        if ((c as MetroCheckBox).CheckState == CheckState.Unchecked)
                            (c as MetroCheckBox).CheckState = CheckState.Checked;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends an item to the first combo of that name on the panel. A null panel, an empty
        /// name or an empty item is ignored.
        /// </summary>
        private static void AddToCombo(string comboName, string item, Panel parent)
        {
            if (parent == null || comboName == "" || item == "") return;
            foreach (Control c in parent.Controls)
                if (c.Name == comboName && c.GetType() == typeof(MetroComboBox))
                {
                    (c as MetroComboBox).Items.Add(item);
                    break;
                }
        }

        /// <summary>
        /// Selects an index on the named combo. An index past the end of its items falls back to
        /// the first entry.
        /// </summary>
        private static void SetComboIndex(string comboName, int index, Panel parent)
        {
            if (parent == null || comboName == "") return;
            foreach (Control c in parent.Controls)
                if (c.Name == comboName && c.GetType() == typeof(MetroComboBox))
                {
                    if((c as MetroComboBox).Items.Count > index)
                        (c as MetroComboBox).SelectedIndex = index;
                    else
                        (c as MetroComboBox).SelectedIndex = 0;
                    break;
                }
        }

        /// <summary>
        /// Focuses the form as soon as the mouse enters it.
        /// </summary>
        private void Form1_MouseEnter(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void Form1_MouseHover(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void SelectAllCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckParameter(sender, e);
        }

        /// <summary>
        /// Hides all four parameter panels and gives their buttons the collapsed look: the plus
        /// icon, a WhiteSmoke background and black text.
        /// </summary>
        private void HideAllPanelsInParameters()
        {
            mPanelDeviceConfiguration.Hide();
            mPanelInbound.Hide();
            mPanelOutbound.Hide();
            mPanelRemoteLearn.Hide();

            deviceConfigurationBtn.Image = global::ProComm.Properties.Resources.plus;
            deviceConfigurationBtn.BackColor = Color.WhiteSmoke;
            deviceConfigurationBtn.ForeColor = Color.Black;

            inboundBtn.Image = global::ProComm.Properties.Resources.plus;
            inboundBtn.BackColor = Color.WhiteSmoke;
            inboundBtn.ForeColor = Color.Black;

            outboundBtn.Image = global::ProComm.Properties.Resources.plus;
            outboundBtn.BackColor = Color.WhiteSmoke;
            outboundBtn.ForeColor = Color.Black;

            remoteLearnBtn.Image = global::ProComm.Properties.Resources.plus;
            remoteLearnBtn.BackColor = Color.WhiteSmoke;
            remoteLearnBtn.ForeColor = Color.Black;
        }

        private void RemoteLearn_timer_Tick(object sender, EventArgs e)
        {
            // More than two characters means the box holds other text than the countdown, and none
            // means the countdown was ended elsewhere (Clear, Cancel), so the timer stops.
            if (timeLabel.Text.Length > 2 || timeLabel.Text.Length == 0)
            { remoteLearn_timer.Enabled = false; return; }
            // Counts down once per tick. The label shows 0 and, on the next tick, -1 only for a
            // moment: it is then cleared, the status area is reset, the timer stops and the window
            // can be moved again. Starting from "3", the reset comes on the fourth tick.
            int sec = Convert.ToInt32(timeLabel.Text);
            sec--;
            timeLabel.Text = sec.ToString();
            if (sec < 0)
            {
                timeLabel.Text = "";
                statusArea_Label.Text = DEFAULT_STATUS_AREA;
                remoteLearn_timer.Enabled = false;
                MovableWind(true);
            }
        }

        private void MetroGrid1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }
        /// <summary>
        /// Empties a panel and puts a fresh "Select all" check 100 pixels from its right edge, so
        /// every load starts from a clean panel.
        /// </summary>
        private static void StartParameter(Panel mPanel)
        {
            mPanel.Controls.Clear();
            CreateCheck("selectAllCheck", mPanel.Size.Width - 100, 20, 60, 10, "Select all", mPanel, true, false, 0);
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Raised when a load loop ends. Each handler unsubscribes itself when it runs, so one
        /// subscription re-enables the buttons once.
        /// </summary>
        private event InboundFilled OnInboundFilled;

        private event ParameterFilled OnParameterFilled;

        private event OutboundFilled OnOutboundFilled;
        # endregion

        # region Events
        /// <summary>
        /// The event may fire from a continuation, so the work is queued onto the UI thread through
        /// BeginInvoke.
        /// </summary>
        private void EnableInbound_Invoke()
        {
            BeginInvoke(new MethodInvoker(() => EnableInbound()));
        }

        /// <summary>
        /// Removes itself first, so later inbound loads need a new subscription before they can
        /// re-enable these buttons.
        /// </summary>
        private void EnableInbound()
        {
            OnInboundFilled -= new InboundFilled(EnableInbound_Invoke);
            inboundBtn.Enabled = true;
            remoteLearnBtn.Enabled = true;
            progressBarInbound.Value = 0;
        }

        private void EnableOutbound_Invoke()
        {
            BeginInvoke(new MethodInvoker(() => EnableOutbound()));
        }

        private void EnableOutbound()
        {
            OnOutboundFilled -= new OutboundFilled(EnableOutbound_Invoke);
            outboundBtn.Enabled = true;
        }

        /// <summary>
        /// The outbound panel has no read-back, so it counts as filled at once.
        /// </summary>
        private void SetButtonEnable()
        {
            OnOutboundFilled?.Invoke();
        }

        private void EnableParameter_Invoke()
        {
            BeginInvoke(new MethodInvoker(() => EnableParameter()));
        }

        /// <summary>
        /// Ends a parameter load. It clears every send check that the building ticked, re-enables
        /// the section button and, unless a find or learn-add timer is running, turns RecomEnabled
        /// back on. The progress bar resets to 0 without ever showing 100.
        /// </summary>
        private void EnableParameter()
        {
            OnParameterFilled -= new ParameterFilled(EnableParameter_Invoke);
            progressBarParameter.Value = 0;
            UncheckAllSend(mPanelDeviceConfiguration);
            deviceConfigurationBtn.Enabled = true;
            if (!findTimer.Enabled && !addByLearnTimer.Enabled)
            {
                RecomEnabled(true);
            }
        }

        /// <summary>
        /// Loads a product's parameters from DDF data and adds them to the configuration panel one
        /// at a time. On a parsing failure the user is notified and nothing is built. The
        /// completion handler is subscribed before the loop starts, so it runs once the last entry
        /// has been queued.
        /// </summary>
        private async void SetParameterTask(byte[] productId)
        {
            byte index = 0;
            IProgress<int> progress = new Progress<int>(value => { progressBarParameter.Value = value; });
            List<ParamStruct> paramList = ReadDDF(deviceTypeBox.SelectedIndex, productId, Devices);
            if (paramList == null)
            {
                NotifyUser("Error in DDF parsing"); return;
            }
            ParametersCount = paramList.Count;
            OnParameterFilled += new ParameterFilled(EnableParameter_Invoke);
            progressBarParameter.Visible = true;
            CurrentProductId = GetCurrentProductId();
            // The panel is cleared through the UI queue, so the clearing runs before any of the
            // entry callbacks queued after it.
            BeginInvoke(new MethodInvoker(() => StartParameter(mPanelDeviceConfiguration)));
            availableParameters.Clear();
            // The index counter is advanced inside the queued callback. The progress reported for
            // each entry is therefore the count of entries already built, for example 0, 25, 50
            // and 75 percent for four parameters.
            foreach (ParamStruct parameter in paramList)
            {
                if (progress != null && deviceTypeBox.SelectedIndex >= 0)
                    progress.Report((int)(((float)100 / paramList.Count) * (index)));
                BeginInvoke(new MethodInvoker(() =>
                {
                    availableParameters.Add(parameter.Index);
                    CreateParameter(parameter, index++, mPanelDeviceConfiguration);
                }));
                // Each 220 ms wait hands control back to the message loop, so the queued entry is
                // built and the panel repaints before the next one.
                await Task.Delay(220);
            }
            this.OnParameterFilled?.Invoke();
        }

        /// <summary>
        /// Finds the product id of the device selected in the grid by matching device id bytes in
        /// ProductIdList. It returns null when nothing is selected or no entry matches.
        /// </summary>
        private byte[] GetCurrentProductId()
        {
            byte[] output = null;
            var deviceId = GetSelectedId();
            if (deviceId == null)
                return output;
            foreach (ProductId_Struct product in ProductIdList)
            {
                if (product.deviceId.SequenceEqual(deviceId))
                {
                    output = product.productId;
                    break;
                }
            }

            return output;
        }

        /// <summary>
        /// Builds an inbound link table of the given size one entry at a time, spacing them 260 ms
        /// apart. A negative device type index stops it before anything is shown.
        /// </summary>
        private async void SetInboundTask(int size)
        {
            // The device type is read once, so every entry uses the type chosen at the start even
            // if the selection changes during the load.
            int index = deviceTypeBox.SelectedIndex;
            if (index < 0)
                return;
            IProgress<int> progress = new Progress<int>(value => { progressBarInbound.Value = value; });
            progressBarInbound.Visible = true;
            BeginInvoke(new MethodInvoker(() => StartLinkTable(size, mPanelInbound)));
            // The for header has no step. The counter moves on only when a queued callback has run
            // during the delay, and the loop test then sees the new value.
            for (int i = 0; i < size;)
            {
                if (progress != null && deviceTypeBox.SelectedIndex >= 0)
                    progress.Report((int)(((float)100 / size) * i));
                BeginInvoke(new MethodInvoker(() =>
                {
                    CreateLinkTableEntry(i++, mPanelInbound, Devices, index);
                }));
                await Task.Delay(260);
            }
            OnInboundFilled?.Invoke();
        }

        /// <summary>
        /// Shows a message for ACTION_TIME_MS and then hides it without waiting for the user.
        /// </summary>
        private async void NotifyUser(string text)
        {
            notifyUserLabel.Text = text;
            notifyUserLabel.Show();
            await Task.Delay(ACTION_TIME_MS);
            notifyUserLabel.Hide();
        }

        /// <summary>
        /// Flashes the bottom bar text red twice, for 500 ms each time, over about 1.5 seconds,
        /// without blocking the UI.
        /// </summary>
        private async void NotConnected()
        {
            bottomBarLabel.ForeColor = Color.Red;
            await Task.Delay(500);
            bottomBarLabel.ForeColor = Color.Black;

            await Task.Delay(500);
            bottomBarLabel.ForeColor = Color.Red;
            await Task.Delay(500);
            bottomBarLabel.ForeColor = Color.Black;
        }

        /// <summary>
        /// Once the grid has no rows, every action needing a selected device is disabled.
        /// </summary>
        private void MetroGrid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (((MetroGrid)sender).RowCount == 0)
            {
                RecomEnabled(false);
                deviceConfigurationBtn.Enabled = false;
                inboundBtn.Enabled = false;
                outboundBtn.Enabled = false;
                remoteLearnBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Starts a parameter reload when a different single device is selected in the grid. It
        /// does nothing while a find or learn-add timer runs, with fewer than two rows, with more
        /// than one selected row or before any product has been loaded.
        /// </summary>
        private void MetroGrid1_SelectionChanged(object sender, EventArgs e)
        {
            if (findTimer.Enabled || addByLearnTimer.Enabled)
                return;
            if (metroGrid1.Rows.Count < 2)
                return;
            if (metroGrid1.SelectedRows.Count != 1)
                return;
            if (CurrentProductId == null)
                return;
            byte[] productIdToSet = null;
            // The first cell holds the device id as text and is turned into bytes to match against
            // ProductIdList.
            string deviceId = metroGrid1.SelectedRows[0].Cells[0].Value.ToString();
            byte[] deviceId_Byte = API.Common.ConvertStr.ToByteArray(deviceId);
            foreach (ProductId_Struct product in ProductIdList)
            {
                if (product.deviceId.SequenceEqual(deviceId_Byte))
                {
                    productIdToSet = product.productId;
                    break;
                }
            }
            if (productIdToSet == null)
                return;
            if (productIdToSet == CurrentProductId)
                return;
            // A load still running (its button not yet re-enabled by EnableParameter) is not
            // joined by a second one filling the same panel.
            if (!deviceConfigurationBtn.Enabled)
                return;
            // Disabling the button here is what the guard above checks; EnableParameter re-enables
            // it when the load ends.
            deviceConfigurationBtn.Enabled = false;
            SetParameterTask(productIdToSet);
        }

        /// <summary>
        /// Counts the waiting time down and shows it once per tick. At zero or below it clears the
        /// pending action flags, turns RecomEnabled back on, ends the waiting signal and shows a
        /// modal notice. Only after that notice is closed does the expiry message appear in the
        /// status area for 500 ms.
        /// </summary>
        private async void WaitingSignalTimer_Tick(object sender, EventArgs e)
        {
            waitingTime--;
            timeLabel.Text = waitingTime.ToString();
            if (waitingTime <= 0)
            {
                // The job that waited is over, so a later signal starts nothing of it.
                ActionState = false;
                IsGetDevice = false;
                IsSetDevice = false;
                RecomEnabled(true);
                WaitingSignalOff();
                using(WaitingSignal window = new WaitingSignal())
                    window.ShowDialog();
                statusArea_Label.Text = "Waiting for signal expired";
                await Task.Delay(500);
                statusArea_Label.Text = DEFAULT_STATUS_AREA;
            }
        }

        /// <summary>
        /// Greys a combo box when it is disabled and gives it the ButtonFace colour when enabled.
        /// </summary>
        private void ComboBox_EnabledChanged(object sender, EventArgs e)
        {
            if ((sender as MetroComboBox).Enabled)
                (sender as MetroComboBox).BackColor = SystemColors.ButtonFace;
            else 
                (sender as MetroComboBox).BackColor = Color.Gainsboro;
        }
        private void MetroGrid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Shows the given text and, after the delay, sends a lock request with UnlockCode to the
        /// device over serialPort. It then shows "Locking the device" for another delay, so the
        /// status returns to its default after about twice the given time.
        /// </summary>
        private async void Lock(int time, byte[] deviceId_Byte, string text)
        {
            RecomEnabled(true);
            statusArea_Label.Text = text;
            await Task.Delay(time);
            Reman.Reman.Lock(UnlockCode, deviceId_Byte, serialPort, 1);
            statusArea_Label.Text = "Locking the device";
            await Task.Delay(time);
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
        }

        /// <summary>
        /// Keeps waitingSignalEnabled set for the given time and then clears it without blocking
        /// the caller.
        /// </summary>
        private async void SwitchOffWaitingSignal(int time)
        {
            await Task.Delay(time);
            waitingSignalEnabled = false;
        }

        /// <summary>
        /// Disposes the designer's component container before the base form when the form is
        /// disposed explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }

    /// <summary>
    /// Takes no arguments; it only signals that a panel has finished filling.
    /// </summary>
    public delegate void InboundFilled();

    public delegate void ParameterFilled();

    public delegate void OutboundFilled();
}
