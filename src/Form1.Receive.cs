/*
 * Handles each received radio packet on the form by parsing the raw bytes into a Telegram,
 * recording gateway details from version and base ID replies, and then routing the telegram to
 * whichever operating mode is active, tested in a fixed order of flags and timers. Each mode runs
 * one step of a multi-message exchange with a device. A reply triggers the next request (unlock,
 * parameter or link-table transfer, metadata read), and shared counters and flags carry progress
 * from one call to the next. Devices that answer with a product ID but are not wanted are sent
 * Reman.Reman.Lock. Telegrams that reach the end refresh the device's grid row and are logged, and
 * any exception is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ProComm.API;
using ProComm.HAL;
using ProComm.DDF;
using ProComm.Reman;
using ProComm.LOG2;
using MetroFramework;
using System.Security.Cryptography;
using System.Reflection;
using System.Runtime.Remoting.Messaging;

namespace ProComm
{
    public partial class Form1 : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Handles one received byte array, and every path either returns early or falls through to
        /// the grid refresh at the end. The mode branches exclude each other: ActionState wins over
        /// RemoteState, then IsSetDevice, IsGetDevice, findTimer, addByLearnTimer and AddByIdState,
        /// with idle handling last. If two of these are set at once, only the first one runs.
        /// </summary>
        private void GetDataReceived(byte[] dataArrayReceived)
        {
            // All parsing and grid access sit inside the try. A short Data array, a bad row index
            // or any other throw therefore ends processing of this packet with only the message
            // logged.
            try
            {
                Telegram telegramHAL = new Telegram();
                // A telegram that Analyse rejects is dropped silently, with nothing written to the
                // grid or the log.
                if (!telegramHAL.Analyse(dataArrayReceived))
                {
                    return;
                }
                // Every later step formats and compares a four-byte device ID, so a missing or
                // differently sized ID stops processing before the ID string is built.
                if (telegramHAL.DeviceId == null || telegramHAL.DeviceId.Length != 4)
                {
                    return;
                }
                if (telegramHAL.DataType == Data_Type.GET_VERSION_RESPONSE)
                {
                    // Bytes 9 to 12 of the version reply become the gateway's ChipId, which every
                    // lock guard below compares with ChipIdNotSet and with the telegram's
                    // DestinationId. A reply with fewer than 13 data bytes makes Array.Copy throw,
                    // and the catch logs it.
                    Array.Copy(telegramHAL.Data, 9, ChipId, 0, 4);
                    return;
                }
                if (telegramHAL.DataType == Data_Type.GET_BASE_ID_RESPONSE)
                {
                    // IsCheckBaseId is only ever raised here, when the reply data equals
                    // Common.DFLT_BASE_ID element by element; a different base ID leaves the flag
                    // as it was.
                    if (telegramHAL.Data.SequenceEqual(Common.DFLT_BASE_ID))
                        IsCheckBaseId = true;
                    return;
                }
                // The mode handlers index Devices with this selection, so nothing past this point
                // runs until a device type is chosen.
                if(deviceTypeBox.SelectedIndex < 0)
                {
                    return;
                }

                // selectedId may be null, and each branch checks it before comparing it with the
                // sender.
                byte[] selectedId = GetSelectedId();
                // Each byte becomes two upper-case hex digits in received order, so ID bytes 01 A2
                // 03 4B give "01A2034B". This string is the key used for both the grid and
                // DeviceIdList.
                string deviceId = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", telegramHAL.DeviceId[0], telegramHAL.DeviceId[1], telegramHAL.DeviceId[2], telegramHAL.DeviceId[3]);

                // Linear search for the first row whose column 0 holds exactly this ID, using an
                // ordinal comparison, so letter case must match. targetRow stays -1 when the
                // device has no row, and that value later decides whether the refresh at the end
                // runs.
                int targetRow = -1;
                for (int i = 0; i < metroGrid1.Rows.Count; i++)
                {
                    if (metroGrid1.Rows[i].Cells[0].Value != null &&
                        metroGrid1.Rows[i].Cells[0].Value.ToString().Equals(deviceId, System.StringComparison.Ordinal))
                    {
                        targetRow = i;
                        break;
                    }
                }
                // In action mode the selected device is unlocked, and the action is sent once its
                // product ID reply confirms the unlock.
                if (ActionState)
                {
                    // A sender missing from the grid is never part of the action.
                    if (targetRow < 0)
                    {
                        // The sender is locked only when it answers with a product ID and only if
                        // ChipId is still ChipIdNotSet or equals the telegram's DestinationId;
                        // every lock call below uses this same guard. Other telegram types from
                        // such senders are dropped without a refresh.
                        if (telegramHAL.DataType == Data_Type.GET_PRODUCT_ID_RESPONSE)
                        {
                            if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                        }
                        return;
                    }
                    // Telegram types with no case here leave the switch and reach the grid refresh
                    // below.
                    switch (telegramHAL.DataType)
                    {
                        case Data_Type.RemanSignal:
                            {
                                if (selectedId == null) return;
                                // Unlocking starts only when the first data byte is OPEN_REMAN,
                                // the waiting-signal timer is still running and the signal comes
                                // from the selected device. A signal that arrives after the timer
                                // is disabled is ignored. Empty Data throws on Data[0], and the
                                // catch logs it.
                                if (telegramHAL.Data[0] == OPEN_REMAN && waitingSignalTimer.Enabled == true && selectedId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    WaitingSignalOff();
                                    StartUnlockAction(selectedId, 3);
                                }
                                break;
                            }
                        case Data_Type.GET_PRODUCT_ID_RESPONSE:
                            {
                                // With no row selected, any product ID reply is answered with a
                                // lock.
                                if (selectedId == null)
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    return;
                                }
                                else if (!selectedId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                }
                                else
                                {
                                    // A valid product ID from the selected device confirms the
                                    // unlock; an invalid one counts as failure, and the device is
                                    // locked instead.
                                    byte[] productId = telegramHAL.Data;
                                    if (!IsValidProductId(productId))
                                    {
                                        if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                            Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    }
                                    else
                                    {
                                        // Action mode ends here, and the grid is re-enabled before
                                        // the action goes out. Later telegrams are therefore
                                        // routed to the next active mode in order.
                                        unlockIsDone = true;
                                        ActionState = false;
                                        metroGrid1.Enabled = true;

                                        // Reman.Reman.Action is sent to the selected device, and
                                        // then the form's Lock is called with 500 and a status
                                        // text.
                                        Reman.Reman.Action(selectedId, serialPort);
                                        Lock(500, selectedId, "Action is sent");
                                    }
                                }
                                break;
                            }
                    }
                }
                else if (RemoteState)
                {
                    // Remote mode follows the same checks as action mode, except that the
                    // confirmed device is sent a remote-learn request instead of an action.
                    if (targetRow < 0)
                    {
                        if (telegramHAL.DataType == Data_Type.GET_PRODUCT_ID_RESPONSE)
                        {
                            if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                        }
                        return;
                    }
                    switch (telegramHAL.DataType)
                    {
                        case Data_Type.GET_PRODUCT_ID_RESPONSE:
                            {
                                if (selectedId == null)
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    return;
                                }
                                else if (!selectedId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                }
                                else
                                {
                                    byte[] productId = telegramHAL.Data;
                                    if (!IsValidProductId(productId))
                                    {
                                        if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                            Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    }
                                    else
                                    {
                                        // On a valid product ID from the selected device, remote
                                        // mode ends and the grid is re-enabled. The remote-learn
                                        // request then goes out with the same last argument of 10
                                        // as the lock calls, and remoteLearn_timer is enabled with
                                        // timeLabel starting at WAITING_SIGNAL_TIME_S.
                                        unlockIsDone = true;
                                        RemoteState = false;
                                        metroGrid1.Enabled = true;

                                        Recom.SetRemoteLearn(telegramHAL.DeviceId, serialPort, 10);
                                        timeLabel.Text = WAITING_SIGNAL_TIME_S.ToString();
                                        remoteLearn_timer.Enabled = true;
                                        Lock(500, selectedId, "Remote Learn is sent");
                                    }
                                }
                                break;
                            }
                    }
                }
                else if(IsSetDevice)
                {
                    // Set-device mode writes a configuration in stages: unlock, then parameters
                    // when there are any, then link-table entries in batches. Each stage is
                    // started by the reply to the previous one. Unknown senders that answer with a
                    // product ID are locked as in the other modes.
                    if (targetRow < 0) {
                        if (telegramHAL.DataType == Data_Type.GET_PRODUCT_ID_RESPONSE)
                        {
                            if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                        }
                        return;
                    }

                    switch (telegramHAL.DataType)
                    {
                        case Data_Type.RemanSignal:
                            {
                                if (selectedId == null) return;
                                if (telegramHAL.Data[0] == OPEN_REMAN && waitingSignalTimer.Enabled == true && selectedId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    WaitingSignalOff();
                                    StartUnlockSetDevice(selectedId, 3);
                                }
                                break;
                            }
                        case Data_Type.GET_PRODUCT_ID_RESPONSE:
                            {
                                if (selectedId == null)
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    return;
                                }
                                else if (!selectedId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    // A mismatching sender is locked and the switch is left, so
                                    // its grid row is still refreshed below. The invalid-ID path
                                    // returns instead and skips the refresh.
                                    break;
                                }
                                else
                                {
                                    byte[] productId = telegramHAL.Data;
                                    if (!IsValidProductId(productId))
                                    {
                                        if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                            Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                        return;
                                    }
                                    else
                                    {
                                        // After a good unlock, parameters go first when the list
                                        // is non-empty. Otherwise the parameter stage is marked
                                        // done at once and the link-table stage starts directly,
                                        // so the next acknowledgement is handled as a link-table
                                        // acknowledgement.
                                        unlockIsDone = true;

                                        if (parameters != null && parameters.Count > 0)
                                        {
                                            StartSetParameter(selectedId, 3);
                                        } 
                                        else
                                        {
                                            IsParametersSet = true;
                                            // With no link entries either there is nothing to
                                            // write, so the set fails and the device is locked.
                                            if (entries != null && entries.Count > 0)
                                            {
                                                // When there are fewer entries than MAX_SET_INBOUND,
                                                // all of them go out in one batch whose end index is
                                                // the full count. Otherwise only the first
                                                // MAX_SET_INBOUND entries are sent, and later
                                                // acknowledgements send the rest.
                                                if (entries.Count < MAX_SET_INBOUND)
                                                    StartSetInbound(selectedId, entries, 3, (byte)entries.Count);
                                                else
                                                {
                                                    List<Set_LinkTable_struct> batch = GetEntryAlias(0, MAX_SET_INBOUND);
                                                    // The last argument is the running end index, so
                                                    // the first full batch passes MAX_SET_INBOUND.
                                                    StartSetInbound(selectedId, batch, 3, MAX_SET_INBOUND);
                                                }
                                                // Returning here skips the grid refresh for this
                                                // reply.
                                                return;
                                            }
                                            else
                                            {
                                                IsSetDevice = false;
                                                Lock(500, selectedId, "Set configuration failed");
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        // Acknowledgements drive the rest of the set sequence, and IsParametersSet
                        // tells which stage they belong to. False means the parameter write just
                        // finished; true means a link-table batch did.
                        case Data_Type.REMOTE_COMMISSIONING_ACKNOWLEDGE:
                            {
                                if (selectedId == null) return;
                                // Acknowledgements from other devices leave the switch and only
                                // refresh their own row.
                                if (!selectedId.SequenceEqual(telegramHAL.DeviceId))
                                    break;

                                if (!IsParametersSet)
                                {
                                    IsParametersSet = true;

                                    // When parameters are written and there are no link entries,
                                    // the sequence ends as a success, unlike the failure reported
                                    // when neither parameters nor entries exist.
                                    if (entries == null || entries.Count == 0)
                                    {
                                        IsSetDevice = false;
                                        Lock(500, selectedId, "Set configuration is successful");
                                        break;
                                    }

                                    // The first link-table batch is chosen exactly as it is after
                                    // an unlock with no parameters.
                                    if (entries.Count < MAX_SET_INBOUND)
                                        StartSetInbound(selectedId, entries, 3, (byte)entries.Count);
                                    else
                                    {
                                        List<Set_LinkTable_struct> batch = GetEntryAlias(0, MAX_SET_INBOUND);
                                        StartSetInbound(selectedId, batch, 3, MAX_SET_INBOUND);
                                    }
                                }
                                else
                                {
                                    // InboundSet is compared with entries.Count and used as the
                                    // next start index, and this method only resets it. When it
                                    // reaches the count, or when the list is null, set mode ends
                                    // and the counter is reset to 0 for the next run.
                                    if (entries == null || InboundSet == entries.Count)
                                    {
                                        IsSetDevice = false;
                                        Lock(500, selectedId, "Set link table is successful");
                                        InboundSet = 0;       
                                        break;
                                    }

                                    // Worked case, taking MAX_SET_INBOUND as 8 with 20 entries.
                                    // With InboundSet at 8, 20 − 8 = 12 is not below 8, so entries
                                    // 8 to 16 go out with end index 16. With InboundSet at 16,
                                    // only 4 remain, so the last batch is 16 to 20 with end index
                                    // 20. An acknowledgement with InboundSet at 20 then finishes.
                                    if (entries.Count - InboundSet < MAX_SET_INBOUND)
                                    {
                                        List<Set_LinkTable_struct> lastBatch = GetEntryAlias(InboundSet, entries.Count);
                                        // The end index passed is the full count cast to byte,
                                        // which wraps above 255; 300, for example, becomes 44. The
                                        // same cast applies to the running end index in the
                                        // full-batch path.
                                        StartSetInbound(selectedId, lastBatch, 3, (byte)entries.Count);
                                    } else
                                    {
                                        List<Set_LinkTable_struct> batch = GetEntryAlias(InboundSet, InboundSet + MAX_SET_INBOUND);
                                        StartSetInbound(selectedId, batch, 3, (byte)(InboundSet + MAX_SET_INBOUND));
                                    }
                                }
                                break;
                            }
                        // Other telegram types in set mode return without refreshing the grid,
                        // whereas action, remote and get modes have no default case and do
                        // refresh.
                        default:
                            return;
                    }
                } else if(IsGetDevice)
                {
                    // Get-device mode reads the configuration back in stages: unlock, then
                    // parameters in chunks, then the link table in chunks for mains-powered types
                    // only.
                    if (targetRow < 0)
                    {
                        if (telegramHAL.DataType == Data_Type.GET_PRODUCT_ID_RESPONSE)
                        {
                            if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                        }
                        return;
                    }
                    switch (telegramHAL.DataType)
                    {
                        case Data_Type.RemanSignal:
                            {
                                if (selectedId == null) return;
                                if (telegramHAL.Data[0] == OPEN_REMAN && waitingSignalTimer.Enabled == true && selectedId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    WaitingSignalOff();
                                    StartUnlockGetDevice(selectedId, 3);
                                }
                                break;
                            }
                        case Data_Type.GET_PRODUCT_ID_RESPONSE:
                            {
                                if (selectedId == null)
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    return;
                                }
                                else if (!selectedId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    break;
                                }
                                else
                                {
                                    byte[] productId = telegramHAL.Data;
                                    if (!IsValidProductId(productId))
                                    {
                                        if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                            Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    }
                                    else
                                    {
                                        unlockIsDone = true;

                                        // A confirmed unlock starts the parameter read at offset
                                        // 0.
                                        StartGetParameter(selectedId, 3, 0);
                                    }
                                }
                                break;
                            }
                        case Data_Type.GET_DEVICE_CONFIGURATION_RESPONSE:
                            {
                                if (selectedId == null) return;
                                if (!selectedId.SequenceEqual(telegramHAL.DeviceId))
                                    break;
                                
                                // GetReceivedParameter gives the number of parameters this reply
                                // carried. A reply that yields none returns without advancing,
                                // without a refresh and without sending a new request.
                                int received = GetReceivedParameter(telegramHAL.Data);
                                if (received == 0) return;

                                statusArea_Label.Text = "Get device configuration";
                                // ParameterReceived is a running total that also serves as the
                                // next read offset. With ParametersCount 10, a first reply of 4
                                // requests from offset 4, and a second reply of 6 brings the total
                                // to 10 so the read moves on. Neither counter is reset in this
                                // method.
                                ParameterReceived += received;
                                if (ParameterReceived < ParametersCount)
                                {
                                    StartGetParameter(selectedId, 3, ParameterReceived);
                                    break;
                                } 
                                else if (!Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                                {
                                    // Types that are not mains powered end after their parameters
                                    // and skip the link-table read.
                                    IsGetDevice = false;
                                    Lock(500, selectedId, "Get configuration is successful");
                                    break;
                                }
                                // Mains-powered types continue with the link table, starting at
                                // entry 0.
                                StartGetInbound(selectedId, 3, 0);
                                break;
                            }
                        case Data_Type.GET_LINK_TABLE_RESPONSE:
                            {
                                if (selectedId == null) return;
                                if (!selectedId.SequenceEqual(telegramHAL.DeviceId))
                                    break;

                                // A zero count breaks rather than returns, so the row is still
                                // refreshed but no new request is sent.
                                byte read = GetReceivedInbound(telegramHAL.Data);
                                if (read == 0)
                                {
                                    break;
                                }

                                // InboundReceived accumulates the same way as ParameterReceived
                                // and is the start index for the next link-table request. Reaching
                                // InboundsCount ends get mode.
                                InboundReceived += read;
                                if (InboundReceived < InboundsCount)
                                {
                                    StartGetInbound(selectedId, 3, InboundReceived);
                                }
                                else
                                {
                                    IsGetDevice = false;
                                    Lock(500, selectedId, "Get configuration is successful");
                                }
                                break;
                            }
                    }
                }
                else if (findTimer.Enabled)
                {
                    // While the find timer runs, every replying device with a valid product ID is
                    // collected: it gets a product entry, a metadata request and a new grid row.
                    // Telegram types other than product ID and metadata return without a refresh.
                    switch (telegramHAL.DataType)
                    {
                        case Data_Type.GET_PRODUCT_ID_RESPONSE:
                            {               
                                byte[] productId = telegramHAL.Data;
                                // Invalid product IDs and devices that are already listed are both
                                // locked and dropped. The already-listed case returns before its
                                // row is refreshed.
                                if (!IsValidProductId(productId))
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    return;
                                }
                                if (DeviceIdList.Contains(deviceId))
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    return;
                                }
                                // The product entry recorded here is what a later metadata reply
                                // from the same device is matched against.
                                ProductId_Struct product_Str = new ProductId_Struct(telegramHAL.DeviceId, productId);
                                ProductIdList.Add(product_Str);

                                // Parameter setup is prepared only for the first device found, and
                                // only when the user has no row selected. Once deviceIsFound is
                                // set, later devices skip this step.
                                if (!deviceIsFound && metroGrid1.SelectedRows.Count == 0)
                                {
                                    deviceConfigurationBtn.Enabled = false;
                                    SetParameterTask(productId);
                                }

                                // The metadata request is sent before the ID and row are added.
                                // The new row index becomes targetRow, so the refresh at the end
                                // fills that row.
                                StartGetMetadata(telegramHAL.DeviceId, 3);

                                // save id
                                DeviceIdList.Add(deviceId);
                                // insert row
                                targetRow = this.metroGrid1.Rows.Add();
                                deviceIsFound = true;
                                break;
                            }
                        case Data_Type.GET_LINK_TABLE_METADATA_RESPONSE:
                            {
                                // In find mode every metadata reply is followed by a lock when the
                                // ChipId guard passes, even a reply that is rejected just below
                                // for its length.
                                metadataIsReceived = true;
                                if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                    Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);

                                // Metadata must be exactly 5 bytes; anything else is reported to
                                // the user and dropped. It is also dropped when no product ID was
                                // recorded for the sender, so metadata only counts after a product
                                // ID reply.
                                if (telegramHAL.Data.Length != 5)
                                {
                                    NotifyUser("wrong metadata received");
                                    return;
                                }                               
                                bool success = false;
                                foreach (ProductId_Struct item in ProductIdList)
                                {
                                    if (item.deviceId.SequenceEqual(telegramHAL.DeviceId))
                                    {
                                        success = true;
                                        break;
                                    }
                                }
                                if (!success)
                                    return;
                                // LinkTableList gains an entry for every accepted reply, but the
                                // inbound and outbound controls below are set up only when the
                                // grid holds a single row.
                                LinkTable_Struct LinkTable_Str = new LinkTable_Struct(telegramHAL.DeviceId, telegramHAL.Data);
                                LinkTableList.Add(LinkTable_Str);

                                // only when exactly one row/device is listed
                                if (metroGrid1.Rows.Count != 1)
                                    return;

                                // Outbound / Inbound
                                if (LinkTable_Str.metaData.hasInbound)
                                {
                                    // The handler is subscribed and the inbound button disabled
                                    // before SetInboundTask is called with the reported
                                    // inboundSize.
                                    this.OnInboundFilled += new InboundFilled(EnableInbound_Invoke);
                                    inboundBtn.Enabled = false;
                                    SetInboundTask(LinkTable_Str.metaData.inboundSize);
                                }
                               
                                if (LinkTable_Str.metaData.hasOutbound)
                                {
                                    // The outbound subscription and SetButtonEnable are queued to
                                    // the form's UI thread through BeginInvoke rather than run
                                    // inline, while outboundBtn is enabled straight away.
                                    this.BeginInvoke((MethodInvoker)delegate
                                    {
                                        this.OnOutboundFilled += new OutboundFilled(EnableOutbound_Invoke);
                                        SetButtonEnable();
                                    });
                                    outboundBtn.Enabled = true;
                                }
                                break;
                            }
                        default:
                            return;
                    }
                }
                else if (addByLearnTimer.Enabled)
                {
                    // In add-by-learn mode, a device whose learn or data telegram matches one of
                    // the selected type's TxEEPs is added to the grid and then unlocked, either at
                    // once or after its signal. Its product ID is then checked, and mains-powered
                    // devices are also asked for metadata. Unlike the earlier modes, this switch
                    // does not require the sender to be in the grid already.
                    switch (telegramHAL.DataType)
                    {
                        case Data_Type.RemanSignal:
                            {
                                if (selectedId == null) return;
                                // The unlock happens only once per learn-in, because
                                // waitingSignalEnabled is cleared before the unlock and a repeated
                                // signal is then ignored. The flag is raised further down when a
                                // device that is not mains powered is learned in.
                                if (telegramHAL.Data[0] == OPEN_REMAN)
                                    if (selectedId.SequenceEqual(telegramHAL.DeviceId))
                                        if (waitingSignalEnabled)
                                        {
                                            waitingSignalEnabled = false;
                                            StartUnlockAddByLearn(telegramHAL.DeviceId, 3);
                                        }
                                break;
                            }
                        case Data_Type.GET_PRODUCT_ID_RESPONSE:
                        {
                            // In this mode unlockIsDone is set on any product ID reply, before the
                            // ID is checked.
                            unlockIsDone = true;
                            byte[] productId = telegramHAL.Data;
                            if (!IsValidProductId(productId))
                            {
                                if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                    Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                return;
                            }
                            // A reply from any device other than the selected one is locked. This
                            // path passes 1 as the last argument, where most lock calls pass 10.
                            if (selectedId == null || !selectedId.SequenceEqual(telegramHAL.DeviceId))
                            {
                                if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                    Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 1);
                                return;
                            }
                            ProductId_Struct product_Str = new ProductId_Struct(telegramHAL.DeviceId, productId);
                            ProductIdList.Add(product_Str);

                            // Parameter setup is prepared only when exactly one row is selected.
                            if (metroGrid1.SelectedRows.Count == 1)
                            {
                                deviceConfigurationBtn.Enabled = false;
                                SetParameterTask(productId);
                            }

                                // Only mains-powered types go on to the metadata read; other types
                                // are locked right after their product ID is stored.
                                if (Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                                    StartGetMetadata(telegramHAL.DeviceId, 3);
                                else
                                    Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 1);
                                break;
                            }
                        case Data_Type.GET_LINK_TABLE_METADATA_RESPONSE:
                        {
                            // The same 5-byte and product-entry checks as in find mode apply here,
                            // but no lock is sent for metadata in this mode.
                            metadataIsReceived = true;
                            if (telegramHAL.Data.Length != 5)
                            {
                                NotifyUser("wrong metadata received");
                                return;
                            }
                            bool success = false;
                            foreach (ProductId_Struct item in ProductIdList)
                            {
                                if (item.deviceId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    success = true;
                                    break;
                                }
                            }
                            if (!success)
                                return;
                            LinkTable_Struct LinkTable_Str = new LinkTable_Struct(telegramHAL.DeviceId, telegramHAL.Data);
                            LinkTableList.Add(LinkTable_Str);

                            // only when exactly one row/device is listed
                            if (metroGrid1.Rows.Count != 1)
                                return;

                            // Outbound / Inbound
                            if (LinkTable_Str.metaData.hasInbound)
                            {
                                this.OnInboundFilled += new InboundFilled(EnableInbound_Invoke);
                                inboundBtn.Enabled = false;
                                SetInboundTask(LinkTable_Str.metaData.inboundSize);
                            }

                            if (LinkTable_Str.metaData.hasOutbound)
                            {
                                this.BeginInvoke((Action)delegate ()
                                {
                                    this.OnOutboundFilled += new OutboundFilled(EnableOutbound_Invoke);
                                    SetButtonEnable();
                                });
                                outboundBtn.Enabled = true;
                            }
                            break;
                        }
                        // Learn-in of a new device. The Rorg, Func and Type values come from
                        // Learn4BS for LEARN_4BS telegrams and from DataUte otherwise. All three
                        // must equal one entry of the selected type's TxEEPs; a telegram from
                        // another kind of device returns without touching the grid.
                        case Data_Type.DATA_UTE:
                        case Data_Type.LEARN_4BS:
                            {
                                EepStruct eep = new EepStruct();
                                bool matched = false;
                                if (telegramHAL.DataType == Data_Type.LEARN_4BS)
                                {
                                    eep.Rorg = telegramHAL.Learn4BS.Rorg;
                                    eep.Func = telegramHAL.Learn4BS.Func; 
                                    eep.Type = telegramHAL.Learn4BS.Type;
                                }
                                else
                                {
                                    eep.Rorg = telegramHAL.DataUte.Rorg;
                                    eep.Func = telegramHAL.DataUte.Func;
                                    eep.Type = telegramHAL.DataUte.Type;
                                }
                                foreach (EepStruct txEep in Devices[deviceTypeBox.SelectedIndex].TxEEPs)
                                {
                                    if (txEep.Rorg == eep.Rorg && txEep.Func == eep.Func && txEep.Type == eep.Type)
                                    {
                                        matched = true;
                                        break;
                                    }
                                }
                                if (!matched)
                                    return;

                                // An ID that is already listed is not added twice, but its row is
                                // still refreshed because this breaks rather than returns.
                                if (DeviceIdList.Contains(deviceId))
                                    break;

                                DeviceIdList.Add(deviceId);
                                // The new row index becomes targetRow, so the refresh below writes
                                // the ID and telegram details into it.
                                targetRow = this.metroGrid1.Rows.Add();
                                deviceIsAddedInLearn = true;

                                // A device that is not mains powered is unlocked only after its
                                // signal, so waitingSignalEnabled is raised and
                                // SwitchOffWaitingSignal is called with 5000. A mains-powered
                                // device is unlocked at once.
                                if (!Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                                {
                                    waitingSignalEnabled = true;
                                    SwitchOffWaitingSignal(5000);
                                }
                                else
                                    StartUnlockAddByLearn(telegramHAL.DeviceId, 3);

                                // For every newly added device, cancelTimer is disabled first and
                                // then EnableCancel is called with ACTION_TIME_MS.
                                cancelTimer.Enabled = false;
                                EnableCancel(ACTION_TIME_MS);
                                break;
                            }
                        default:
                            return;
                    }
                }
                else if (AddByIdState)
                {
                    // In add-by-ID mode, unlike the other modes, a sender missing from the grid is
                    // locked for any telegram type, not only for product ID replies.
                    if (targetRow < 0)
                    {
                        if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                            Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                        return;
                    }
                    switch (telegramHAL.DataType)
                    {
                        case Data_Type.RemanSignal:
                            {
                                if (selectedId == null) return;
                                // The unlock is started only when the sender is the selected
                                // device and the wait flag is still raised. The flag is cleared
                                // first, so the unlock starts once.
                                if (telegramHAL.Data[0] == OPEN_REMAN)
                                    if (selectedId.SequenceEqual(telegramHAL.DeviceId))
                                        if (waitingSignalEnabled)
                                        {
                                            waitingSignalEnabled = false;
                                            StartUnlockAddById(telegramHAL.DeviceId, 3);
                                        }
                                break;
                            }
                        case Data_Type.GET_PRODUCT_ID_RESPONSE:
                            {
                                byte[] productId = telegramHAL.Data;
                                // Only the device add-by-ID is unlocking counts; any other sender
                                // is locked again.
                                if (AddByIdDevice == null || !AddByIdDevice.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                    break;
                                }
                                // When no row is selected, or the selected row is the sender, an
                                // invalid product ID locks the device and returns.
                                if (selectedId == null || selectedId.SequenceEqual(telegramHAL.DeviceId))
                                {
                                    if (!IsValidProductId(productId))
                                    {
                                        if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                            Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                        return;
                                    }
                                }
                                if (!IsValidProductId(productId))
                                {
                                    if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                        Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                                }
                                else
                                {
                                    // A valid product ID records the product entry, prepares the
                                    // parameter setup and requests the link-table metadata, which
                                    // the next case handles.
                                    statusArea_Label.Text = "Unlock successuful";
                                    unlockIsDone = true;

                                    ProductId_Struct product_Str = new ProductId_Struct(telegramHAL.DeviceId, productId);
                                    ProductIdList.Add(product_Str);

                                    deviceConfigurationBtn.Enabled = false;
                                    SetParameterTask(productId);

                                    StartGetMetadata(telegramHAL.DeviceId, 3);
                                }
                                break;
                            }
                        case Data_Type.GET_LINK_TABLE_METADATA_RESPONSE:
                            {
                                // Add-by-ID mode ends on the first metadata reply. The form's Lock
                                // is called for the sender before the reply is checked, so a
                                // malformed reply still closes the exchange.
                                metadataIsReceived = true;
                                AddByIdState = false;
                                Lock(500, telegramHAL.DeviceId, "Link table Metadata is received");

                                if (telegramHAL.Data.Length != 5)
                                {
                                    NotifyUser("wrong metadata received");
                                    return;
                                }
                                bool success = false;
                                foreach (ProductId_Struct item in ProductIdList)
                                {
                                    if (item.deviceId.SequenceEqual(telegramHAL.DeviceId))
                                    {
                                        success = true;
                                        break;
                                    }
                                }
                                if (!success)
                                    return;
                                LinkTable_Struct LinkTable_Str = new LinkTable_Struct(telegramHAL.DeviceId, telegramHAL.Data);
                                LinkTableList.Add(LinkTable_Str);

                                // The metadata is stored for any recorded device, but the inbound
                                // and outbound controls are set up only when the sender is the
                                // selected row. This takes the place of the single-row test used
                                // in the find and learn modes.
                                if (selectedId == null)
                                    return;
                                if (!selectedId.SequenceEqual(telegramHAL.DeviceId))
                                    return;

                                // Outbound / Inbound
                                if (LinkTable_Str.metaData.hasInbound)
                                {
                                    this.OnInboundFilled += new InboundFilled(EnableInbound_Invoke);
                                    inboundBtn.Enabled = false;
                                    SetInboundTask(LinkTable_Str.metaData.inboundSize);
                                }

                                if (LinkTable_Str.metaData.hasOutbound)
                                {
                                    this.BeginInvoke((MethodInvoker)delegate
                                    {
                                        this.OnOutboundFilled += new OutboundFilled(EnableOutbound_Invoke);
                                        SetButtonEnable();
                                    });
                                    outboundBtn.Enabled = true;
                                }
                                break;
                            }
                        default:
                            return;
                    }
                }
                else
                {
                    // In idle mode only IDs already in the list are handled; an unknown device
                    // replying with a product ID is locked, with the ChipId check of the other
                    // modes.
                    if (!DeviceIdList.Contains(deviceId))
                    {
                        if (telegramHAL.DataType == Data_Type.GET_PRODUCT_ID_RESPONSE)
                        {
                            if (ChipId.SequenceEqual(ChipIdNotSet) || ChipId.SequenceEqual(telegramHAL.DestinationId))
                                Reman.Reman.Lock(UnlockCode, telegramHAL.DeviceId, serialPort, 10);
                        }
                        return;
                    }


                    // A row with an ID in column 0 but no timestamp in column 1 has not yet been
                    // through the refresh at the end of this method, and only such rows start the
                    // add-by-ID sequence. Rows that already show a timestamp fall through to a
                    // plain refresh. This relies on DeviceIdList and the grid holding the same
                    // IDs; with targetRow at -1, the indexer throws into the catch.
                    if (metroGrid1.Rows[targetRow].Cells[1].Value == null && metroGrid1.Rows[targetRow].Cells[0].Value != null)
                    {
                        // Mains-powered types are unlocked on whatever telegram arrives. Add-by-ID
                        // mode is entered with unlockIsDone cleared, so the replies that follow
                        // are routed to that branch.
                        if (Devices[deviceTypeBox.SelectedIndex].IsMainsPowered)
                        {
                            this.AddByIdState = true;
                            this.unlockIsDone = false;
                            StartUnlockAddById(telegramHAL.DeviceId, 3);
                        }
                        else
                        {
                            // Other types wait for the device itself. A matching learn or data
                            // telegram raises waitingSignalEnabled and calls
                            // SwitchOffWaitingSignal with 1500, while a RemanSignal starts the
                            // unlock directly without checking its first data byte. Any other
                            // telegram type only gets the refresh.
                            switch (telegramHAL.DataType)
                            {
                                case Data_Type.DATA_UTE:
                                case Data_Type.LEARN_4BS:
                                    {
                                        EepStruct eep = new EepStruct();
                                        bool matched = false;
                                        if (telegramHAL.DataType == Data_Type.LEARN_4BS)
                                        {
                                            eep.Rorg = telegramHAL.Learn4BS.Rorg;
                                            eep.Func = telegramHAL.Learn4BS.Func;
                                            eep.Type = telegramHAL.Learn4BS.Type;
                                        }
                                        else
                                        {
                                            eep.Rorg = telegramHAL.DataUte.Rorg;
                                            eep.Func = telegramHAL.DataUte.Func;
                                            eep.Type = telegramHAL.DataUte.Type;
                                        }
                                        foreach (EepStruct txEep in Devices[deviceTypeBox.SelectedIndex].TxEEPs)
                                        {
                                            if (txEep.Rorg == eep.Rorg && txEep.Func == eep.Func && txEep.Type == eep.Type)
                                            {
                                                matched = true;
                                                break;
                                            }
                                        }
                                        if (!matched)
                                            return;
                                        this.AddByIdState = true;
                                        this.unlockIsDone = false;
                                        this.waitingSignalEnabled = true;
                                        SwitchOffWaitingSignal(1500);
                                        break;
                                    }
                                case Data_Type.RemanSignal:
                                    this.AddByIdState = true;
                                    this.unlockIsDone = false;
                                    StartUnlockAddById(telegramHAL.DeviceId, 3);
                                    break;
                            }
                        }
                    } 
                }

                // The hex dump, such as "A5 01 FF " with a trailing space, is built before the
                // targetRow check but is used only by the log line at the end.
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < telegramHAL.Data.Length; i++)
                    sb.AppendFormat("{0:X2} ", telegramHAL.Data[i]);

                // Packets from devices without a grid row end here, with no refresh and no log
                // entry.
                if (targetRow < 0) return;
                this.metroGrid1.Rows[targetRow].Cells[0].Value = deviceId;
                // Column 1 joins TimeStamp's ToString with TimeMs after a dot. Column 2 shows DBm
                // negated, so a DBm of 70 appears as -70, and column 6 shows Status as two hex
                // digits.
                this.metroGrid1.Rows[targetRow].Cells[1].Value = telegramHAL.TimeStamp.ToString() + "." + telegramHAL.TimeMs;
                this.metroGrid1.Rows[targetRow].Cells[2].Value = -telegramHAL.DBm;
                this.metroGrid1.Rows[targetRow].Cells[3].Value = telegramHAL.Security;
                this.metroGrid1.Rows[targetRow].Cells[4].Value = telegramHAL.SubTelegram;
                this.metroGrid1.Rows[targetRow].Cells[5].Value = telegramHAL.Rorg;
                this.metroGrid1.Rows[targetRow].Cells[6].Value = string.Format("{0:X2}", telegramHAL.Status);
                this.metroGrid1.Rows[targetRow].Cells[7].Value = telegramHAL.Repeated;

                deviceInfoLabel.Text = (deviceId + "   " + telegramHAL.TimeStamp + "." + telegramHAL.TimeMs + "   " + (-telegramHAL.DBm));
                // A lone row is selected automatically, and after every refresh the grid scrolls
                // to its last row, even when the updated row is elsewhere.
                if (this.metroGrid1.Rows.Count == 1)
                    this.metroGrid1.Rows[targetRow].Selected = true;
                this.metroGrid1.FirstDisplayedScrollingRowIndex = this.metroGrid1.RowCount - 1;

                // Only telegrams that reached a grid row are logged, together with the hex dump
                // and the device ID string.
                LogHelper.StoreLog("An ESP3 packet is received " + sb.ToString() + " from " + deviceId);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace, and the handler then
                // returns normally to its caller.
                LogHelper.StoreLogError(ex.Message);
            }
        }
    }
}
