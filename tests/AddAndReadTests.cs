/*
 * Drives the main window through the Ui helpers while a Gateway object plays the device side: Send
 * injects telegrams such as learn, data or signal, and each test checks what the window shows and
 * which lines the gateway logs, such as UNLOCKED, LOCKED or RX GET_CONFIG. Each test first waits
 * for window.Connected, so no step runs before the window has its gateway link. Battery devices
 * are read only after a signal telegram, so those tests add one with AddBatteryDevice and send
 * signal lines to release the waiting job. Every Ui.Answer handler is registered before the action
 * that opens its dialog. Being in the Window collection, these tests do not run in parallel with
 * the other tests of that collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ProComm.Reman;
using Xunit;

namespace ProComm.Tests
{
    /// <summary>
    /// Adding devices by learn and by ID, reading their configuration, and the section buttons,
    /// Clear and the signal-expired notice, driven as a user drives them against the stand-in.
    /// </summary>
    [Collection("Window")]
    public class AddAndReadTests
    {
        /// <summary>
        /// The code passed to Reman.Reman.Unlock and Lock when the refresh test writes to the
        /// device over its own connection.
        /// </summary>
        private static readonly byte[] Code = { 0x12, 0x34, 0x56, 0x78 };

        [Fact]
        public void AddByLearnTakesATeachInOfTheTypeAndLoadsIt()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    window.ChooseType("Switch actuator");
                    // Entry 0 of the add box starts add-by-learn, whose countdown is shown in
                    // timeLabel.
                    ChooseAdd(window, 0);
                    Label time = window.Get<Label>("timeLabel");
                    // The countdown starts at 60 and must reach 59 within the longer wait of 3
                    // passed to WaitUntil, so the timer is shown to tick and not only to be set.
                    Assert.True(Ui.WaitUntil(() => time.Text == "60"));
                    Assert.True(Ui.WaitUntil(() => time.Text == "59", 3));

                    // 01A00003 is the device other tests add as a Temperature sensor; with Switch
                    // actuator chosen, only the later teach-in from 01A00002 ends up listed.
                    gateway.Send("learn 01A00003");
                    gateway.Send("learn 01A00002");
                    Assert.True(Ui.WaitUntil(() => window.ListedIds.Contains("01A00002")));
                    // Equal on the whole list also rules out a duplicate row or the first teach-in
                    // being added late.
                    Assert.Equal(new[] { "01A00002" }, window.ListedIds);
                    // The window unlocks the learned device to read it; the load is finished once
                    // combo1 exists in the configuration panel and both section buttons are
                    // enabled.
                    Assert.True(gateway.WaitFor("01A00002 UNLOCKED"));
                    Assert.True(Ui.WaitUntil(() => window.Panel("mPanelDeviceConfiguration").Controls["combo1"] != null &&
                                                   window.Get<Button>("deviceConfigurationBtn").Enabled &&
                                                   window.Get<Button>("inboundBtn").Enabled));

                    Button cancel = window.Get<Button>("cancelTimer");
                    // cancelTimer is only offered while learning runs, so the test waits for it to
                    // be enabled and visible before clicking.
                    Assert.True(Ui.WaitUntil(() => cancel.Enabled && cancel.Visible));
                    window.Click("cancelTimer");
                    Assert.Equal("", time.Text);
                    Assert.False(window.Get<Timer>("addByLearnTimer").Enabled);
                }
            });
        }

        [Fact]
        public void AddByIdAddsTheRowAndLoadsItOnItsFirstTelegram()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    window.ChooseType("Switch actuator");
                    // Entry 1 of the add box is add-by-ID; the row appears at once, and its second
                    // cell stays null because nothing has been read from the device yet.
                    EnterId(window, "01A00001");
                    Assert.True(Ui.WaitUntil(() => window.ListedIds.Length == 1));
                    Assert.Equal("01A00001", window.ListedIds[0]);
                    Assert.Null(window.Grid.Rows[0].Cells[1].Value);

                    // The device's first data telegram makes the window unlock it, load its
                    // configuration, fill the second cell and lock it again.
                    gateway.Send("data 01A00001");
                    Assert.True(gateway.WaitFor("01A00001 UNLOCKED"));
                    Assert.True(Ui.WaitUntil(() => window.Panel("mPanelDeviceConfiguration").Controls["combo1"] != null &&
                                                   window.Get<Button>("deviceConfigurationBtn").Enabled &&
                                                   window.Get<Button>("inboundBtn").Enabled));
                    Assert.NotNull(window.Grid.Rows[0].Cells[1].Value);
                    Assert.True(gateway.WaitFor("01A00001 LOCKED"));
                    Assert.True(window.Idle());

                    bool told = false;
                    // Entering an ID already listed opens DeviceAlreadyInList; the handler records
                    // that and presses OK, and the list must still hold a single row.
                    Ui.Answer<DeviceAlreadyInList>(d =>
                    {
                        told = true;
                        Ui.Click(d, "okBtn");
                    });
                    EnterId(window, "01A00001");
                    // Waits both for the handler and for the dialog to close, so the list is
                    // checked only after the duplicate has been handled.
                    Assert.True(Ui.WaitUntil(() => told && !Application.OpenForms.OfType<DeviceAlreadyInList>().Any()));
                    Assert.Equal(new[] { "01A00001" }, window.ListedIds);

                    string message = null;
                    bool stayedOpen = false;
                    // An ID of only 5 hex digits is refused inside the dialog: it stays visible
                    // after Add and shows the hint, then Cancel closes it so nothing is added.
                    Ui.Answer<AddDeviceById>(d =>
                    {
                        Ui.Field<TextBox>(d, "idTextBox").Text = "01A00";
                        Ui.Click(d, "addBtn");
                        stayedOpen = d.Visible;
                        message = Ui.Field<Label>(d, "messageLabel").Text;
                        Ui.Click(d, "cancelBtn");
                    });
                    ChooseAdd(window, 1);
                    // message starts as null, so this wait ends only after the handler has run and
                    // the dialog is gone.
                    Assert.True(Ui.WaitUntil(() => message != null && !Application.OpenForms.OfType<AddDeviceById>().Any()));
                    Assert.True(stayedOpen);
                    Assert.Equal("Enter the 8 hex digits of the device ID.", message);
                    Assert.Equal(new[] { "01A00001" }, window.ListedIds);

                    // A row chosen while another row's parameters still load starts no second load.
                    EnterId(window, "01A00002");
                    Assert.True(Ui.WaitUntil(() => window.ListedIds.Length == 2));
                    gateway.Send("data 01A00002");
                    // The second device is loaded and locked before the switch, so the switch
                    // below is the only source of a new load.
                    Assert.True(gateway.WaitFor("01A00002 LOCKED"));
                    Assert.True(window.Idle());
                    Assert.True(Ui.WaitUntil(() => window.Get<Button>("deviceConfigurationBtn").Enabled));
                    // Choosing row 1 and then row 0 straight after gives row 0 the selection while
                    // row 1's parameters load.
                    window.Grid.CurrentCell = window.Grid.Rows[1].Cells[0];
                    window.Grid.CurrentCell = window.Grid.Rows[0].Cells[0];
                    Assert.True(Ui.WaitUntil(() => window.Get<Button>("deviceConfigurationBtn").Enabled));
                    Ui.Pump(1);
                    // After pumping messages for a further 1, Find without child search must
                    // return exactly one combo1; a duplicated load would show up as a second one.
                    Assert.Single(window.Panel("mPanelDeviceConfiguration").Controls.Find("combo1", false));
                }
            });
        }

        [Fact]
        public void RefreshShowsTheValuesStoredInTheDevice()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    byte[] id = { 0x01, 0xA0, 0x00, 0x01 };
                    // Another tool on the same gateway stores values in the device.
                    using (var other = new HAL.SerialPortCommunication(gateway.Port, false))
                    {
                        // Each write step waits for its gateway line before the next one is sent,
                        // and the writes sit between Unlock and Lock.
                        Reman.Reman.Unlock(Code, id, other);
                        Assert.True(gateway.WaitFor("01A00001 UNLOCKED"));
                        // The gateway log confirms parameter 2 as 128; parameters 0 and 1 are set
                        // to 1.
                        var parameters = new List<Set_Parameter_struct>
                        {
                            new Set_Parameter_struct(0, 1, 1), new Set_Parameter_struct(1, 1, 1), new Set_Parameter_struct(2, 1, 128)
                        };
                        Recom.SetParameter(id, parameters, other);
                        Assert.True(gateway.WaitFor("01A00001 PARAM 2 = 128"));
                        // One inbound link at index 0 from 01B00010 with EEP F6-02-01 and channel
                        // 2, logged by the gateway as one LINK line.
                        var link = new Set_LinkTable_struct(0, new byte[] { 0x01, 0xB0, 0x00, 0x10 }, new byte[] { 0xF6, 0x02, 0x01 }, 2);
                        Recom.SetLinkTable(id, new List<Set_LinkTable_struct> { link }, other);
                        Assert.True(gateway.WaitFor("01A00001 LINK 0 01B00010 F60201 02"));
                        Reman.Reman.Lock(Code, id, other, 0);
                        Assert.True(gateway.WaitFor("01A00001 LOCKED"));
                    }

                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(2));
                    Assert.True(Ui.WaitUntil(() => window.Get<Button>("inboundBtn").Enabled));
                    Assert.Equal("01A00001", window.Grid.SelectedRows[0].Cells[0].Value);
                    // Earlier steps already logged LOCKED, so counting before Refresh lets the
                    // wait below see a new lock, showing the refresh read ran to its end.
                    int locks = Count(gateway, "01A00001 LOCKED");
                    window.Click("refreshBtn");
                    Assert.True(window.Idle());
                    Assert.True(Ui.WaitUntil(() => Count(gateway, "01A00001 LOCKED") > locks));

                    // Parameter 0 = 1 checks enumValue01 and unchecks enumValue00; parameter 1 = 1
                    // shows the DDF entry Timer; parameter 2 = 128 on the raw range 0..255 shown
                    // as 0..100 gives 128 × 100 / 255 ≈ 50.2, shown as 50.
                    Assert.True(window.Control<CheckBox>("mPanelDeviceConfiguration", "enumValue01").Checked);
                    Assert.False(window.Control<CheckBox>("mPanelDeviceConfiguration", "enumValue00").Checked);
                    Assert.Equal("Timer", window.Control<ComboBox>("mPanelDeviceConfiguration", "combo1").Text);
                    Assert.Equal("50", window.Control<TextBox>("mPanelDeviceConfiguration", "scaleBox2").Text);
                    Assert.Equal("01B00010", window.Control<TextBox>("mPanelInbound", "boundBox0").Text);
                    // Only the start is compared, so any text the combo shows after the EEP does
                    // not matter.
                    Assert.StartsWith("F6-02-01", window.Control<ComboBox>("mPanelInbound", "boundeep0").Text);
                    Assert.Equal("02", window.Control<TextBox>("mPanelInbound", "boundChannel0").Text);
                }
            });
        }

        [Fact]
        public void ReadBatteryDeviceAfterItsSignal()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    window.ChooseType("Temperature sensor");
                    AddBatteryDevice(window, gateway);

                    // Refresh on a battery device opens WaitingSignal09 and holds the read: no
                    // GET_CONFIG reaches the gateway until the device's signal arrives.
                    window.Click("refreshBtn");
                    Assert.True(Ui.WaitUntil(() => Shown<WaitingSignal09>()));
                    Assert.DoesNotContain("RX GET_CONFIG 01A00003", gateway.Lines);
                    gateway.Send("signal 01A00003");
                    Assert.True(gateway.WaitFor("RX GET_CONFIG 01A00003"));
                    Assert.True(Ui.WaitUntil(() => !Shown<WaitingSignal09>()));
                    Assert.True(window.Idle());
                    // The last of the UNLOCKED and LOCKED lines must be LOCKED, so the read leaves
                    // the device locked and not merely locked at some earlier point.
                    Assert.True(Ui.WaitUntil(() => gateway.Lines.Last(l => l == "01A00003 UNLOCKED" || l == "01A00003 LOCKED") == "01A00003 LOCKED"));
                }
            });
        }

        /// <summary>
        /// Cancel ends the job that waited for the signal, so the next job's signal runs that job.
        /// </summary>
        [Fact]
        public void CancelledSignalWaitLeavesNoJobBehind()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    window.ChooseType("Temperature sensor");
                    AddBatteryDevice(window, gateway);

                    // actionBtn starts a job for the battery device that waits for its signal, as
                    // Refresh does.
                    window.Click("actionBtn");
                    Assert.True(Ui.WaitUntil(() => Shown<WaitingSignal09>()));
                    // The user closes the "press learn button" window, then cancels the wait.
                    var press = Application.OpenForms.OfType<WaitingSignal09>().First();
                    // Invoke runs the click on the thread that owns the dialog, since WinForms
                    // controls must be used from the thread that created them.
                    press.Invoke((MethodInvoker)(() => Ui.Click(press, "okBtn")));
                    Assert.True(Ui.WaitUntil(() => window.Get<Control>("cancelTimer").Enabled));
                    window.Click("cancelTimer");
                    // Refresh then waits for the signal; that signal must run the refresh's
                    // GET_CONFIG, and no ACTION line may appear, so the cancelled action job was
                    // not run.
                    window.Click("refreshBtn");
                    Assert.True(Ui.WaitUntil(() => Shown<WaitingSignal09>()));
                    gateway.Send("signal 01A00003");
                    Assert.True(gateway.WaitFor("RX GET_CONFIG 01A00003"));
                    Assert.True(window.Idle());
                    Assert.DoesNotContain("01A00003 ACTION", gateway.Lines);
                }
            });
        }

        [Fact]
        public void SectionButtonsShowOnePanelAndClearEmptiesAll()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(2));
                    // The test waits until remoteLearnBtn is enabled, so every section below can
                    // be opened.
                    Assert.True(Ui.WaitUntil(() => window.Get<Button>("remoteLearnBtn").Enabled));
                    string[] panels = { "mPanelDeviceConfiguration", "mPanelInbound", "mPanelOutbound", "mPanelRemoteLearn" };
                    // The stand-in's devices have no outbound table, so its section is not offered.
                    Assert.False(window.Get<Button>("outboundBtn").Enabled);
                    // Each section button must leave exactly its own panel visible among the four,
                    // so a panel left over from the previous click makes the check fail.
                    var sections = new Dictionary<string, string>
                    {
                        { "deviceConfigurationBtn", "mPanelDeviceConfiguration" }, { "inboundBtn", "mPanelInbound" },
                        { "remoteLearnBtn", "mPanelRemoteLearn" }
                    };
                    foreach (var section in sections)
                    {
                        window.Click(section.Key);
                        Assert.Equal(new[] { section.Value }, panels.Where(p => window.Panel(p).Visible));
                    }

                    // Clear empties the list, hides every panel, removes the controls built in the
                    // configuration and inbound panels and resets the type box to no choice.
                    window.Click("clearBtn");
                    Assert.Empty(window.ListedIds);
                    Assert.DoesNotContain(panels, p => window.Panel(p).Visible);
                    Assert.Empty(window.Panel("mPanelDeviceConfiguration").Controls);
                    Assert.Empty(window.Panel("mPanelInbound").Controls);
                    Assert.Equal(-1, window.Get<ComboBox>("deviceTypeBox").SelectedIndex);
                    // A type chosen with an empty list is reset too, so the reset does not depend
                    // on rows being present.
                    window.ChooseType("Temperature sensor");
                    window.Click("clearBtn");
                    Assert.Equal(-1, window.Get<ComboBox>("deviceTypeBox").SelectedIndex);
                }
            });
        }

        [Fact]
        public void WaitingForASignalExpiresWithItsNoticeAndKeepsTheGateway()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    window.ChooseType("Temperature sensor");
                    AddBatteryDevice(window, gateway);

                    bool noticed = false;
                    // WaitingSignal is the notice shown when the wait runs out; its handler
                    // records it and presses OK.
                    Ui.Answer<WaitingSignal>(d =>
                    {
                        noticed = true;
                        Ui.Click(d, "okBtn");
                    });
                    window.Click("refreshBtn");
                    Assert.True(Ui.WaitUntil(() => Shown<WaitingSignal09>()));
                    // No signal is sent, so the wait expires; the longer limit of 40 passed to
                    // WaitUntil covers that expiry.
                    Assert.True(Ui.WaitUntil(() => window.Status == "Waiting for signal expired", 40));
                    Assert.True(noticed);
                    Assert.True(Ui.WaitUntil(() => !Shown<WaitingSignal09>()));
                    Assert.True(window.Idle());

                    // A second Refresh must still reach the device: counting UNLOCKED lines first
                    // shows that the new signal leads to a fresh unlock over the same gateway.
                    int unlocks = Count(gateway, "01A00003 UNLOCKED");
                    window.Click("refreshBtn");
                    Assert.True(Ui.WaitUntil(() => Shown<WaitingSignal09>()));
                    gateway.Send("signal 01A00003");
                    Assert.True(Ui.WaitUntil(() => Count(gateway, "01A00003 UNLOCKED") > unlocks));
                    Assert.True(window.Idle());
                }
            });
        }

        /// <summary>
        /// Chooses Add by ID and enters the ID in its dialog.
        /// </summary>
        private static void EnterId(MainWindow window, string id)
        {
            // The answer is registered first because choosing entry 1 opens the AddDeviceById
            // dialog.
            Ui.Answer<AddDeviceById>(d =>
            {
                Ui.Field<TextBox>(d, "idTextBox").Text = id;
                Ui.Click(d, "addBtn");
            });
            ChooseAdd(window, 1);
        }

        /// <summary>
        /// Chooses an entry of the add box. The box acts on a choice 5 ms after it, also on its
        /// own reset to -1 after the last one, which leaves no state to wait on: 100 ms pass
        /// first, far less than a person takes to choose again.
        /// </summary>
        private static void ChooseAdd(MainWindow window, int index)
        {
            Ui.Pump(0.1);
            window.Choose("addDeviceBox", index);
        }

        /// <summary>
        /// Adds the battery device 01A00003 by ID and lets its signal load its configuration.
        /// </summary>
        private static void AddBatteryDevice(MainWindow window, Gateway gateway)
        {
            EnterId(window, "01A00003");
            Assert.True(Ui.WaitUntil(() => window.ListedIds.Contains("01A00003")));
            gateway.Send("signal 01A00003");
            // Waiting for LOCKED, then for the button and Idle, leaves the device loaded with no
            // job pending, so every caller starts from the same state.
            Assert.True(gateway.WaitFor("01A00003 LOCKED"));
            Assert.True(Ui.WaitUntil(() => window.Get<Button>("deviceConfigurationBtn").Enabled));
            Assert.True(window.Idle());
        }

        private static bool Shown<T>() where T : Form
        {
            // Only visible forms count, so a dialog that is hidden but still open reads as not
            // shown.
            return Application.OpenForms.OfType<T>().Any(f => f.Visible);
        }

        private static int Count(Gateway gateway, string line)
        {
            // Exact matches only; callers compare counts before and after an action to find new
            // occurrences among lines already logged.
            return gateway.Lines.Count(l => l == line);
        }
    }
}
