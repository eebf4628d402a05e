/*
 * Drives the form's device commands over the serial link. Button handlers check the selection and
 * the connection, then start staged operations: find, action, unlock, and reading or writing
 * configuration, link table and metadata. Each staged operation follows one pattern: a Start
 * method schedules several async attempts spaced by a fixed delay, then schedules a Lock method
 * for the end of that window. The attempts and the Lock method check a shared flag or counter,
 * such as unlockIsDone, IsParametersSet, metadataIsReceived, InboundReceived or ParameterReceived,
 * and do nothing once it shows the step has moved on. Received parameter and link table payloads
 * are also parsed here into lists for the refresh methods.
 */
namespace ProComm
{
    using System;
    using System.Linq;
    using System.Media;
    using ProComm.DDF;
    using ProComm.HAL;
    using System.Threading;
    using System.Windows.Forms;
    using MetroFramework.Forms;
    using ProComm.API.Common;
    using System.Threading.Tasks;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using ProComm.Reman;
    using ProComm.LOG2;

    public partial class Form1 : MetroForm
    {
        /// <summary>
        /// Waits the given number of milliseconds without blocking the UI thread, then enables
        /// cancelTimer. The continuation after the await resumes on the form's synchronization
        /// context, so touching the control there is allowed.
        /// </summary>
        async private void EnableCancel(int time)
        {
            await Task.Delay(time);
            cancelTimer.Enabled = true;
        }
        /// <summary>
        /// Reads the first cell of the first selected grid row as a device id. It returns null when
        /// nothing is selected, the cell is empty, the text does not convert, or the result is not
        /// exactly 4 bytes, so callers only need a null check.
        /// </summary>
        private byte[] GetSelectedId()
        {
            if (metroGrid1.SelectedRows.Count == 0)
                return null;

            if (metroGrid1.SelectedRows[0].Cells[0].Value == null)
                return null;

            byte[] deviceId = ConvertStr.ToByteArray(metroGrid1.SelectedRows[0].Cells[0].Value.ToString());

            if (deviceId == null || deviceId.Length != 4)
                return null;

            return deviceId;
        }
        /// <summary>
        /// Accepts a product id only if it is 6 bytes long and matches the productId of one of the
        /// DDF entries of the selected device type. With no device type selected it returns false
        /// without indexing Devices.
        /// </summary>
        private bool IsValidProductId(byte[] productId)
        {
            bool flag = false;
            if (productId == null || productId.Length != 6)
                return flag;
            if (deviceTypeBox.SelectedIndex < 0)
                return false;

            // The combo box SelectedIndex is used directly as the index into Devices, so both must
            // list device types in the same order.
            foreach (DDF.DdfStruct ddfFile in Devices[deviceTypeBox.SelectedIndex].DdfFiles)
            {
                if (ddfFile.productId.SequenceEqual(productId))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }
        /// <summary>
        /// Logs the click, moves focus to the grid and hands the work to FindDevice through
        /// FindDevice_Invoke. Any exception is logged here rather than escaping the event handler.
        /// </summary>
        private void FindDeviceBtn_Click(object sender, EventArgs e)
        {
            try
            {
                LogHelper.StoreLog("Find device button is clicked");

                metroGrid1.Focus();
                FindDevice_Invoke();
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
            }
            
        }
        /// <summary>
        /// Posts FindDevice to the form's message queue with BeginInvoke and returns at once. It
        /// also serves as the try-again handler of the no-device dialog, so the search is queued
        /// instead of running inside that dialog's event.
        /// </summary>
        private void FindDevice_Invoke()
        {
            this.BeginInvoke(new MethodInvoker(() => FindDevice()));
        }
        /// <summary>
        /// A find starts only when a device type is selected and IsSerialConnected reports true.
        /// The three unlock attempts then run inside the countdown window kept by FindTimer_Tick.
        /// </summary>
        private void FindDevice()
        {
            try
            {
                if (deviceTypeBox.SelectedIndex < 0)
                    return;

                if (!IsSerialConnected())
                    return;

                StartUnlockFind(3);
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
            }
        }

        /// <summary>
        /// Switches all command controls together: false locks the form during an operation and
        /// true restores it. MovableWind covers the window, the grid, the add box and the find
        /// button.
        /// </summary>
        private void RecomEnabled(bool state)
        {
            refreshBtn.Enabled = state;
            setDeviceBtn.Enabled = state;
            actionBtn.Enabled = state;
            importExportBtn.Enabled = state;
            toolsBox.Enabled = state;

            MovableWind(state);
        }

        /// <summary>
        /// The find button is switched only when no device type is selected or the selected type is
        /// mains powered. For any other type it keeps its current state, so this method never
        /// enables find for those types.
        /// </summary>
        private void MovableWind(bool state)
        {
            Movable = state;
            metroGrid1.Enabled = state;
            addDeviceBox.Enabled = state;
            if (deviceTypeBox.SelectedIndex < 0 || Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                findDeviceBtn.Enabled = state;
        }

        /// <summary>
        /// Runs on each findTimer tick and uses timeLabel's text as the countdown store. Text that
        /// is not a number ends the search at once and restores the form without showing a result
        /// dialog.
        /// </summary>
        private void FindTimer_Tick(object sender, EventArgs e)
        {
            if (!int.TryParse(timeLabel.Text, out int seconds))
            {
                findTimer.Enabled = false;
                statusArea_Label.Text = DEFAULT_STATUS_AREA;
                timeLabel.Text = "";

                cancelTimer.Hide();
                MovableWind(true);
            }
            else
            {
                // The label is decremented before the check. A start value of 3 therefore shows 2,
                // 1 and 0, and the search ends on the fourth tick, when the value reaches -1.
                seconds--;
                timeLabel.Text = seconds.ToString();
                if (seconds < 0)
                {
                    timeLabel.Text = "";

                    cancelTimer.Hide();
                    findTimer.Enabled = false;
                    MovableWind(true);
                    statusArea_Label.Text = DEFAULT_STATUS_AREA;
                 
                    // When no device answered, the dialog is given whether the grid already holds
                    // rows. Its try-again and settings events are wired only for the dialog's
                    // lifetime and are removed before it is disposed.
                    if (!deviceIsFound)
                    {
                        bool foundDevice = false;

                        if (metroGrid1.Rows.Count > 0)
                            foundDevice = true;

                        using (NoDevicesFound_FindDevices ndf = new NoDevicesFound_FindDevices(foundDevice))
                        {
                            LogHelper.StoreLog("No device was found");
                            ndf.OnOpenSettings += OpenSettings_Invoke;
                            ndf.OnTryAgain += FindDevice_Invoke;
                            // ShowDialog blocks this tick handler until the dialog closes.
                            // findTimer is disabled above first, so ticks processed by the modal
                            // loop cannot re-enter this branch.
                            ndf.ShowDialog();
                            ndf.OnOpenSettings -= OpenSettings_Invoke;
                            ndf.OnTryAgain -= FindDevice_Invoke;
                        }
                    }

                    // MovableWind only restored the window-level controls. The command buttons
                    // come back only when deviceConfigurationBtn is enabled.
                    if(deviceConfigurationBtn.Enabled)
                        RecomEnabled(true);
                }
            }
        }

        /// <summary>
        /// Drops the device type selection first and then resets all operation state through Clear.
        /// Errors are logged rather than thrown.
        /// </summary>
        private void ClearBtn_Click(object sender, EventArgs e)
        {
            try
            {
                LogHelper.StoreLog("Clear button is clicked");

                deviceTypeBox.SelectedIndex = -1;
                Clear();
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
            }
        }
        /// <summary>
        /// Parses back-to-back records, each made of a 2-byte big-endian id, a 1-byte length and a
        /// value of that many bytes, most significant byte first. For example, 00 05 02 01 2C gives
        /// id 5, length 2, value 0x012C (300) and a returned count of 1. The loop expects the
        /// buffer to hold only whole records.
        /// </summary>
        private int GetReceivedParameter(byte[] data)
        {
            List<Set_Parameter_struct> receivedParameters = new List<Set_Parameter_struct>();

            ushort id;
            byte length;
            uint value;

            int count = 0;
            int i = 0;
            // C# evaluates operands left to right, so in the id line the first data[i++] supplies
            // the high byte and the second the low byte.
            while (i < data.Length)
            {
                // two bytes id
                id = (ushort)((data[i++] << 8) | data[i++]);

                length = data[i++];

                value = 0;
                // j counts down, so the first value byte is shifted furthest. A length of 0 leaves
                // value at 0 and consumes no bytes.
                for (int j = length - 1; j >= 0; j--)
                {
                    value |= (uint)(data[i++] << (8 * j));
                }
                receivedParameters.Add(new Set_Parameter_struct(id, length, value));

                count++;
            }

            // The configuration panel is refreshed only when at least one record was read. An
            // empty payload returns 0 and leaves the panel untouched.
            if (receivedParameters != null && receivedParameters.Count > 0)
                RefreshParameters(receivedParameters, mPanelDeviceConfiguration);

            return count;
        }
        /// <summary>
        /// Parses link table entries of 9 bytes each: index, 4-byte device id, 3-byte EEP and
        /// channel. Parsing starts at offset 1, so the first payload byte is skipped; a 19-byte
        /// payload yields two entries and returns 2.
        /// </summary>
        private byte GetReceivedInbound(byte[] data)
        {
            List<Set_LinkTable_struct> receivedEntries = new List<Set_LinkTable_struct>();

            byte index;
            // The same deviceId and eep arrays are refilled for every entry and passed to each new
            // Set_LinkTable_struct.
            byte[] deviceId = new byte[4];
            byte[] eep = new byte[3];
            byte channel = 0;

            byte count = 0;
            int i = 1;
            while (i < data.Length)
            {
                index = data[i++];

                deviceId[0] = data[i++];
                deviceId[1] = data[i++];
                deviceId[2] = data[i++];
                deviceId[3] = data[i++];

                eep[0] = data[i++];
                eep[1] = data[i++];
                eep[2] = data[i++];

                channel = data[i++];

                receivedEntries.Add(new Set_LinkTable_struct(index, deviceId, eep, channel));

                count++;
            }

            // RefreshLinkTable is called only when at least one entry was parsed.
            if (receivedEntries != null && receivedEntries.Count > 0)
                RefreshLinkTable(receivedEntries);

            return count;
        }
        /// <summary>
        /// Returns the form to its idle state. It stops the learn and find timers and the waiting
        /// signal, clears every operation flag and the id, product and link table lists, empties
        /// the parameter panels and the grid, hides the progress bars and disables the find, learn
        /// and add controls.
        /// </summary>
        private void Clear()
        {
            metroGrid1.Enabled = true;
            deviceInfoLabel.Text = "Current Selected Device Information";
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
            WaitingSignalOff();
            addByLearnTimer.Enabled = false;
            findTimer.Enabled = false;

            ActionState = false;
            IsGetDevice = false;
            IsSetDevice = false;
            AddByIdState = false;

            DeviceIdList.Clear();
            ProductIdList.Clear();
            LinkTableList.Clear();

            deviceTypeBox.Focus();

            HideAllPanelsInParameters();
            mPanelDeviceConfiguration.Controls.Clear();
            mPanelInbound.Controls.Clear();
            mPanelOutbound.Controls.Clear();

            receiveRemoteLearnBtn.Enabled = false;
            findDeviceBtn.Enabled = false;

            Movable = true;

            // Removing a handler that is not subscribed has no effect in C#, so Clear can run in
            // any state.
            OnParameterFilled -= EnableParameter_Invoke;
            OnInboundFilled -= EnableInbound_Invoke;

            progressBarInbound.Value = 0;
            progressBarParameter.Value = 0;
            progressBarInbound.Visible = false;
            progressBarParameter.Visible = false;

            findDeviceBtn.Enabled = false;
            addDeviceBox.Enabled = false;

            CurrentProductId = null;
            deviceIsAddedInLearn = false;
            deviceIsFound = false;
            unlockIsDone = false;

            metadataIsReceived = false;

            waitingSignalEnabled = false;

            ParametersCount = 0;
            // mPanelInbound.TabIndex doubles as the stored inbound entry count read by
            // StartGetInbound and StartSetInbound, so it is reset to 0 here.
            mPanelInbound.TabIndex = 0;

            metroGrid1.ClearSelection();
            metroGrid1.Rows.Clear();
            metroGrid1.Refresh();
            Movable = true;
        }
        /// <summary>
        /// Opens settings with false as its flag. Exceptions are logged and then rethrown, so they
        /// still reach the caller.
        /// </summary>
        private void SettingsBtn_Click(object sender, EventArgs e)
        {
            try
            {
                LogHelper.StoreLog("Setting button is clicked");

                OpenSettings(false);
            }
            catch(Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Queues OpenSettings(true) on the form's message loop with BeginInvoke. It is the
        /// settings handler of the unlock-failure and no-device dialogs, and errors raised while
        /// posting are only logged.
        /// </summary>
        private void OpenSettings_Invoke()
        {
            try
            {
                this.BeginInvoke(new System.Action(() => OpenSettings(true)));
            }
            catch(Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
            }
                
        }
        /// <summary>
        /// Shows the settings dialog modally with the current serial port and unlock code. Its
        /// connection and unlock-code events are subscribed only while it is open and removed
        /// before disposal, after which focus returns to the grid.
        /// </summary>
        private void OpenSettings(bool state)
        {
            try
            {
                using (Setting s = new Setting(serialPort, UnlockCode, state))
                {
                    s.OnSettingsDeviceConnected += SerialPort_SettingsConnected;
                    s.OnSettingsUnlockChanged += UnlockCode_Changed;
                    s.ShowDialog();
                    s.OnSettingsDeviceConnected -= SerialPort_SettingsConnected;
                    s.OnSettingsUnlockChanged -= UnlockCode_Changed;

                    metroGrid1.Focus();
                }
            }
            catch(Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Requires a device type, a connected port and a selected row, and takes the device id
        /// from the first cell of that row. Mains-powered types are unlocked directly with three
        /// attempts; other types first wait for signal 0x09.
        /// </summary>
        private void ActionBtn_Click(object sender, EventArgs e)
        {
            try
            {
                LogHelper.StoreLog("Action button is pressed");

                metroGrid1.Focus();

                if (deviceTypeBox.SelectedIndex < 0)
                    return;

                if (!IsSerialConnected())
                    return;

                if (metroGrid1.SelectedRows.Count == 0)
                    return;

                byte[] deviceId = ConvertStr.ToByteArray(metroGrid1.SelectedRows[0].Cells[0].Value.ToString());

                // ActionState must be true before the attempts start, because UnlockAction and
                // LockAction act only while it is set.
                ActionState = true;
                if (Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                    StartUnlockAction(deviceId, 3);
                else
                    StartWaitingSignal(deviceId);
            }
            catch (Exception ex)
            {
                LogHelper.StoreLogError(ex.Message);
            }
        }
        /// <summary>
        /// The waiting window runs ShowDialog on its own thread, so it has its own message loop and
        /// does not block this form. Meanwhile waitingSignalTimer counts down from
        /// WAITING_SIGNAL_TIME_S in timeLabel, and the command controls stay disabled.
        /// </summary>
        private void StartWaitingSignal(byte[] deviceId)
        {
            Thread t = new Thread(() => { using (WaitingSignal09 window = new WaitingSignal09(serialPort, deviceId)) window.ShowDialog(); });
            t.Start();

            waitingSignalTimer.Enabled = true;
            waitingTime = WAITING_SIGNAL_TIME_S;
            timeLabel.Text = waitingTime.ToString();
            statusArea_Label.Text = "Waiting for signal 0x09";
            cancelTimer.Show();

            RecomEnabled(false);
        }
        /// <summary>
        /// TabIndex of mPanelInbound holds the number of entries to read, and received is the index
        /// of the next entry. InboundReceived stores that index so that attempts started for an
        /// older index can see they are stale. With no entries, the lock runs with no delay and
        /// reports "Getting link table failed" at once.
        /// </summary>
        private void StartGetInbound(byte[] deviceId, byte attempt, byte received)
        {
            InboundsCount = (byte)mPanelInbound.TabIndex;
            InboundReceived = received;

            if (InboundsCount < 1)
            {
                LockGetInbound(deviceId, 0, received);
                return;
            }

            RecomEnabled(false);
            statusArea_Label.Text = "Get Link Table";

            // With attempt 3, requests go out at 0, 500 and 1000 ms and LockGetInbound checks at
            // 1500 ms. These methods are async void, so the loop only schedules them and returns.
            int i = 0;
            while (i < attempt)
                GetInbound(deviceId, i++, received);
                
            LockGetInbound(deviceId, attempt, received);

        }
        /// <summary>
        /// An attempt is dropped once InboundReceived no longer equals the index it was started
        /// for. Each request asks for at most MAX_GET_INBOUND entries. With 20 entries,
        /// MAX_GET_INBOUND 8 and received 0, it requests 0 to 7. With received 16 only 4 remain,
        /// which is not above 8, so it requests 16 to 19.
        /// </summary>
        async private void GetInbound(byte[] deviceId, int time, byte received)
        {

            await Task.Delay(time * 500);

            if (InboundReceived != received)
                return;

            if ((InboundsCount - InboundReceived) > MAX_GET_INBOUND)
                Recom.GetLinkTable(deviceId, received, (byte)(received + MAX_GET_INBOUND - 1), serialPort, 10);
            else
                Recom.GetLinkTable(deviceId, received, (byte)(InboundsCount - 1), serialPort, 10);
                
        }
        /// <summary>
        /// Runs after the last attempt window. If InboundReceived is still unchanged, it re-enables
        /// the controls, clears IsGetDevice, locks the device and shows the failure status for half
        /// a second.
        /// </summary>
        async private void LockGetInbound(byte[] deviceId, int time, byte received)
        {
            await Task.Delay(time * 500);

            if (InboundReceived != received)
                return;

            RecomEnabled(true);
            IsGetDevice = false;
            Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 1);
            statusArea_Label.Text = "Getting link table failed";
            await Task.Delay(500);
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
        }
        /// <summary>
        /// Stores the target in AddByIdDevice, clears unlockIsDone and schedules the unlock
        /// attempts ACTION_TIME_MS apart, with LockAddById checking after the last one.
        /// </summary>
        private void StartUnlockAddById(byte[] deviceId, byte attempt)
        {
            statusArea_Label.Text = "Unlocking the device";
            unlockIsDone = false;
            AddByIdDevice = deviceId;

            int i = 0;
            while (i < attempt)
                UnlockAddById(deviceId, i++);
            LockAddById(deviceId, attempt);
        }
        /// <summary>
        /// Sends an unlock only while AddByIdState is true and no unlock has been confirmed yet.
        /// </summary>
        async private void UnlockAddById(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (AddByIdState && unlockIsDone == false)
            {
                Reman.Reman.Unlock(UnlockCode, deviceId, serialPort);
            }
        }
        /// <summary>
        /// On timeout the command buttons return only if deviceConfigurationBtn is enabled, while
        /// MovableWind always restores the window-level controls.
        /// </summary>
        async private void LockAddById(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (AddByIdState && unlockIsDone == false)
            {
                if(deviceConfigurationBtn.Enabled)
                    RecomEnabled(true);

                MovableWind(true);
                AddByIdState = false;
                Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 1);
                statusArea_Label.Text = "Unlocking device failed";
                await Task.Delay(500);
                statusArea_Label.Text = DEFAULT_STATUS_AREA;
            }
        }

        /// <summary>
        /// Follows the add-by-id pattern but is gated on addByLearnTimer.Enabled instead of a flag,
        /// so stopping that timer makes the pending attempts and the lock do nothing.
        /// </summary>
        private void StartUnlockAddByLearn(byte[] deviceId, byte attempt)
        {
            statusArea_Label.Text = "Unlocking the device";
            unlockIsDone = false;

            int i = 0;
            while (i < attempt)
                UnlockAddByLearn(deviceId, i++);
            LockAddByLearn(deviceId, attempt);
        }
        async private void UnlockAddByLearn(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (addByLearnTimer.Enabled && unlockIsDone == false)
            {
                Reman.Reman.Unlock(UnlockCode, deviceId, serialPort);
            }
        }
        /// <summary>
        /// On failure this lock step, unlike the others, leaves the enabled state of the controls
        /// unchanged.
        /// </summary>
        async private void LockAddByLearn(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (addByLearnTimer.Enabled && unlockIsDone == false)
            {
                Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 1);
                statusArea_Label.Text = "Unlocking device failed";
                await Task.Delay(500);
                statusArea_Label.Text = DEFAULT_STATUS_AREA;
            }
        }
        /// <summary>
        /// Starts the visible countdown from FIND_TIME_S and disables the commands before
        /// scheduling the attempts. There is no lock step here; the end of the find window is
        /// handled by FindTimer_Tick.
        /// </summary>
        private void StartUnlockFind(byte attempt)
        {
            statusArea_Label.Text = "Unlocking the device";
            deviceIsFound = false;
            findTimer.Enabled = true;
            timeLabel.Text = FIND_TIME_S.ToString();
            cancelTimer.Show();
            RecomEnabled(false);
            statusArea_Label.Focus();

            int i = 0;
            while (i < attempt)
                UnlockFind(i++);
        }
        /// <summary>
        /// Sends the unlock without a device id, and only while findTimer runs and deviceIsFound is
        /// still false.
        /// </summary>
        async private void UnlockFind(int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (findTimer.Enabled && deviceIsFound == false)
            {
                Reman.Reman.Unlock(UnlockCode, serialPort);
            }
        }
        /// <summary>
        /// Disables the commands, then schedules the action unlock attempts, with LockAction
        /// checking after them.
        /// </summary>
        private void StartUnlockAction(byte[] deviceId, byte attempt)
        {
            statusArea_Label.Text = "Unlocking the device";
            unlockIsDone = false;

            RecomEnabled(false);
            statusArea_Label.Focus();

            int i = 0;
            while (i < attempt)
                UnlockAction(deviceId, i++);
            LockAction(deviceId, attempt);
        }
        async private void UnlockAction(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (ActionState && unlockIsDone == false)
            {
                Reman.Reman.Unlock(UnlockCode, deviceId, serialPort);
            }
        }
        /// <summary>
        /// On timeout it clears ActionState before locking the device. After half a second it shows
        /// the DeviceUnlockFail dialog, whose settings event is wired only while the dialog is
        /// open.
        /// </summary>
        async private void LockAction(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (ActionState && unlockIsDone == false)
            {
                RecomEnabled(true);
                ActionState = false;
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
        /// Get-device version of the unlock pattern, gated on IsGetDevice. On timeout it passes 10
        /// rather than 1 as the last Lock argument.
        /// </summary>
        private void StartUnlockGetDevice(byte[] deviceId, byte attempt)
        {
            statusArea_Label.Text = "Unlocking the device";
            unlockIsDone = false;
            RecomEnabled(false);

            int i = 0;
            while (i < attempt)
                UnlockGetDevice(deviceId, i++);
            LockGetDevice(deviceId, attempt);
        }
        async private void UnlockGetDevice(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (IsGetDevice && unlockIsDone == false)
            {
                Reman.Reman.Unlock(UnlockCode, deviceId, serialPort);
            }
        }
        async private void LockGetDevice(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (IsGetDevice && unlockIsDone == false)
            {
                RecomEnabled(true);
                IsGetDevice = false;
                Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 10);
                statusArea_Label.Text = "Unlocking device failed";
                await Task.Delay(500);

                // The failure text stays in the status label while this modal dialog is open and
                // is reset only after it closes.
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
        /// ParameterReceived stores the index of the parameter being fetched. Each GetParameter
        /// attempt and the lock step abandon themselves once it no longer equals received.
        /// </summary>
        private void StartGetParameter(byte[] deviceId, byte attempt, int received)
        {
            statusArea_Label.Text = "Get device configuration";
            ParameterReceived = received;

            int i = 0;
            while (i < attempt)
                GetParameter(deviceId, i++, received);
            LockGetParameter(deviceId, attempt, received);
        }
        /// <summary>
        /// Passes availableParameters[received] for both range arguments, so each call asks for one
        /// parameter. Nothing is sent when ParametersCount is below 1.
        /// </summary>
        async private void GetParameter(byte[] deviceId, int time, int received)
        {

            await Task.Delay(time * 500);

            if (ParameterReceived != received)
                return;

            if (ParametersCount < 1)
                return;

            Recom.GetParameter(deviceId, availableParameters[received], availableParameters[received], serialPort, 10);
        }
        /// <summary>
        /// If the index has not advanced 500 ms after the last attempt, the read counts as failed:
        /// the controls return, IsGetDevice is cleared and the device is locked.
        /// </summary>
        async private void LockGetParameter(byte[] deviceId, int time, int received)
        {
            await Task.Delay(time * 500);

            if (ParameterReceived != received)
                return;

            RecomEnabled(true);
            IsGetDevice = false;
            Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 1);
            statusArea_Label.Text = "Getting device failed";
            await Task.Delay(500);
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
        }
        /// <summary>
        /// Set-device version of the unlock pattern, gated on IsSetDevice, with the same failure
        /// dialog on timeout.
        /// </summary>
        private void StartUnlockSetDevice(byte[] deviceId, byte attempt)
        {
            statusArea_Label.Text = "Unlocking the device";
            unlockIsDone = false;
            RecomEnabled(false);

            int i = 0;
            while (i < attempt)
                UnlockSetDevice(deviceId, i++);
            LockSetDevice(deviceId, attempt);
        }
        async private void UnlockSetDevice(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (IsSetDevice && unlockIsDone == false)
            {
                Reman.Reman.Unlock(UnlockCode, deviceId, serialPort);
            }
        }
        async private void LockSetDevice(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (IsSetDevice && unlockIsDone == false)
            {
                RecomEnabled(true);
                IsSetDevice = false;
                Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 10);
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
        /// Clears IsParametersSet first. Each SetParameter attempt, spaced ACTION_TIME_MS apart,
        /// sends the whole parameters collection and stops once the flag becomes true.
        /// </summary>
        private void StartSetParameter(byte[] deviceId, byte attempt)
        {
            statusArea_Label.Text = "Set device configuration";
            IsParametersSet = false;

            int i = 0;
            while (i < attempt)
                SetParameter(deviceId, i++);
            LockSetParameter(deviceId, attempt);
        }
        async private void SetParameter(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);
            
            if (IsParametersSet)
                return;

            Recom.SetParameter(deviceId, parameters, serialPort);
        }
        /// <summary>
        /// If the parameters were not confirmed by the end of the window, it re-enables the
        /// controls, clears IsSetDevice and locks the device.
        /// </summary>
        async private void LockSetParameter(byte[] deviceId, int time)
        {
            await Task.Delay(time * ACTION_TIME_MS);

            if (IsParametersSet)
                return;

            RecomEnabled(true);
            IsSetDevice = false;
            Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 1);
            statusArea_Label.Text = "Setting device failed";
            await Task.Delay(500);
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
        }
        /// <summary>
        /// Reads the entry count from mPanelInbound.TabIndex, as StartGetInbound does. A null or
        /// empty alias list, or a zero count, goes straight to the lock step, which reports
        /// "Setting link table failed" immediately. Attempts are spaced 1000 ms apart.
        /// </summary>
        private void StartSetInbound(byte[] deviceId, List<Set_LinkTable_struct> alias, byte attempt, byte send)
        {
            InboundsCount = (byte)mPanelInbound.TabIndex;
            InboundSet = send;

            if (alias == null || alias.Count == 0 || InboundsCount < 1)
            {
                LockSetInbound(deviceId, 0, send);
                return;
            }

            statusArea_Label.Text = "Set Link Table";
            int i = 0;
            while (i < attempt)
                SetInbound(deviceId, alias, i++, send);
            LockSetInbound(deviceId, attempt, send);

        }
        async private void SetInbound(byte[] deviceId, List<Set_LinkTable_struct> alias, int time, byte send)
        {

            await Task.Delay(time * 1000);

            if (InboundSet != send)
                return;

            Recom.SetLinkTable(deviceId, alias, serialPort);
        }
        /// <summary>
        /// The whole alias list is resent on each attempt. The failure path runs only if InboundSet
        /// still equals send when the window ends.
        /// </summary>
        async private void LockSetInbound(byte[] deviceId, int time, byte send)
        {

            await Task.Delay(time * 1000);

            if (InboundSet != send)
                return;

            RecomEnabled(true);
            IsSetDevice = false;
            Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 1);
            statusArea_Label.Text = "Setting link table failed";
            await Task.Delay(500);
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
        }
        /// <summary>
        /// Metadata attempts are spaced 700 ms apart. Once metadataIsReceived is true, it stops
        /// further requests and also cancels the failure path.
        /// </summary>
        private void StartGetMetadata(byte[] deviceId, byte attempt)
        {
            statusArea_Label.Text = "Get device metadata";
            metadataIsReceived = false;

            int i = 0;
            while (i < attempt)
                GetMetadata(deviceId, i++);
            LockGetMetadata(deviceId, attempt);
        }
        async private void GetMetadata(byte[] deviceId, int time)
        {

            await Task.Delay(time * 700);

            if (metadataIsReceived)
                return;

            Recom.GetMetadata(deviceId, serialPort, 10);
        }
        /// <summary>
        /// On failure it clears AddByIdState rather than IsGetDevice, and re-enables the commands
        /// only when deviceConfigurationBtn is enabled.
        /// </summary>
        async private void LockGetMetadata(byte[] deviceId, int time)
        {
            await Task.Delay(time * 700);

            if (metadataIsReceived)
                return;

            if (deviceConfigurationBtn.Enabled)
                RecomEnabled(true);

            AddByIdState = false;
            Reman.Reman.Lock(UnlockCode, deviceId, serialPort, 1);
            statusArea_Label.Text = "Getting metadata failed";
            await Task.Delay(500);
            statusArea_Label.Text = DEFAULT_STATUS_AREA;
        }
        /// <summary>
        /// Builds Set_LinkTable_struct items for entries[start] through entries[end-1]; start 0 and
        /// end 3 give three items. If entries is null or holds fewer than end items, it returns an
        /// empty list.
        /// </summary>
        private List<Set_LinkTable_struct> GetEntryAlias(int start, int end)
        {
            List<Set_LinkTable_struct> alias = new List<Set_LinkTable_struct>();

            if (entries == null || entries.Count < end)
                return alias;

            byte[] deviceId = new byte[4];
            byte[] eep = new byte[4];
            for (int i = start; i < end; i++)
            {
                // Only the first 4 id bytes and the first 3 EEP bytes are copied, and the same two
                // buffers are reused for every item.
                Array.Copy(entries[i].DeviceId, deviceId, 4);
                Array.Copy(entries[i].Eep, eep, 3);
                alias.Add(new Set_LinkTable_struct(entries[i].Index, deviceId, eep, entries[i].Channel));
            }
            return alias;
        }
    }
}
