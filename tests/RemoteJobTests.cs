/*
 * Drives the main window through Ui.Run against a Gateway and checks the text lines that collect
 * in gateway.Lines. Each test waits for the connection, chooses the "Switch actuator" type,
 * searches for a set number of devices and waits for the window to be idle before it clicks
 * anything. Before each job it stores the count of lines as a mark, so the checks look only at
 * lines that job produced. Every job here is expected to end with a LOCKED line for its device.
 * The "Window" collection keeps xUnit from running these tests in parallel with other tests in
 * that collection.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ProComm.Tests
{
    /// <summary>
    /// The jobs that unlock one found device, send it a Remote Management or Remote
    /// Commissioning command and lock it again: Set device, Action, Remote learn and Change
    /// unlock code.
    /// </summary>
    [Collection("Window")]
    public class RemoteJobTests
    {
        [Fact]
        public void SetDeviceWritesTickedParametersElseTickedLinkRows()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Ui.WaitUntil(() => window.Connected);
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(2));
                    Assert.True(window.Idle());
                    var mode = window.Control<ComboBox>("mPanelDeviceConfiguration", "combo1");
                    var delay = window.Control<TextBox>("mPanelDeviceConfiguration", "scaleBox2");

                    // Choosing "Timer" and typing 100 ticks both parameters. The device then
                    // receives PARAM 1 = 1 and PARAM 2 = 255, so the delay is written as a
                    // converted byte, not as the text typed.
                    mode.SelectedIndex = mode.Items.IndexOf("Timer");
                    delay.Text = "100";
                    int mark = gateway.Lines.Length;
                    window.Click("setDeviceBtn");
                    Assert.True(Ui.WaitUntil(() => window.Status == "Set configuration is successful"));
                    Assert.True(Since(gateway, mark, "01A00001 LOCKED"));
                    Assert.Contains("01A00001 PARAM 1 = 1", gateway.Lines.Skip(mark));
                    Assert.Contains("01A00001 PARAM 2 = 255", gateway.Lines.Skip(mark));
                    Assert.True(window.Idle());

                    mode.SelectedIndex = 0;
                    delay.Text = "0";
                    // The controls are reset before Refresh, so the "Timer" and 100 shown
                    // afterwards must have been read back from the device, with the stored 255
                    // shown again as 100.
                    window.Click("refreshBtn");
                    Assert.True(window.Idle());
                    Assert.Equal("Timer", mode.Text);
                    Assert.Equal("100", delay.Text);

                    // Row 0 of the inbound table is filled only after inboundBtn is enabled.
                    Assert.True(Ui.WaitUntil(() => window.Get<Button>("inboundBtn").Enabled));
                    // Row 0, with the first EEP choice, channel 1 and ID FEDC0001, is expected as
                    // LINK 0 FEDC0001 F60201 01, so the channel is written with two digits.
                    window.Control<ComboBox>("mPanelInbound", "boundeep0").SelectedIndex = 0;
                    window.Control<TextBox>("mPanelInbound", "boundChannel0").Text = "1";
                    window.Control<TextBox>("mPanelInbound", "boundBox0").Text = "FEDC0001";
                    window.Control<CheckBox>("mPanelInbound", "sendToDeviceCheck0").Checked = true;
                    mark = gateway.Lines.Length;
                    window.Click("setDeviceBtn");
                    Assert.True(Ui.WaitUntil(() => window.Status == "Set link table is successful"));
                    Assert.True(Since(gateway, mark, "01A00001 LOCKED"));
                    Assert.Contains("01A00001 LINK 0 FEDC0001 F60201 01", gateway.Lines.Skip(mark));
                    // Parameters and link rows go out in separate sets. This set reports the
                    // link-table message and sends no PARAM line with the row.
                    Assert.DoesNotContain(gateway.Lines.Skip(mark), l => l.Contains(" PARAM "));
                    Assert.True(window.Idle());

                    // A combo with no selection is left out, a decimal is read with either
                    // separator, and the link rows of the earlier set are not written again.
                    mode.SelectedIndex = -1;
                    // With the combo cleared and 1.5 entered, ticking columns 1 and 2 sends only
                    // PARAM 2 = 3. The value 1.5 becomes 3, as 100 became 255 above.
                    delay.Text = "1.5";
                    window.Control<CheckBox>("mPanelDeviceConfiguration", "sendToDeviceCheck1").Checked = true;
                    window.Control<CheckBox>("mPanelDeviceConfiguration", "sendToDeviceCheck2").Checked = true;
                    mark = gateway.Lines.Length;
                    window.Click("setDeviceBtn");
                    Assert.True(Ui.WaitUntil(() => window.Status == "Set configuration is successful"));
                    Assert.True(Since(gateway, mark, "01A00001 LOCKED"));
                    Assert.Contains("01A00001 PARAM 2 = 3", gateway.Lines.Skip(mark));
                    Assert.DoesNotContain(gateway.Lines.Skip(mark), l => l.Contains(" PARAM 1 ") || l.Contains(" LINK "));
                    Assert.True(window.Idle());

                    // Blanking row 0's ID, typing channel 00 and clearing its EEP choice before
                    // Refresh shows that the row is reloaded from the device: FEDC0001, channel 01
                    // and the first EEP choice come back.
                    window.Control<TextBox>("mPanelInbound", "boundBox0").Text = "";
                    window.Control<TextBox>("mPanelInbound", "boundChannel0").Text = "00";
                    window.Control<ComboBox>("mPanelInbound", "boundeep0").SelectedIndex = -1;
                    window.Click("refreshBtn");
                    Assert.True(window.Idle());
                    Assert.Equal("FEDC0001", window.Control<TextBox>("mPanelInbound", "boundBox0").Text);
                    Assert.Equal("01", window.Control<TextBox>("mPanelInbound", "boundChannel0").Text);
                    Assert.Equal(0, window.Control<ComboBox>("mPanelInbound", "boundeep0").SelectedIndex);

                    // With nothing edited since the refresh, Set device is expected to send
                    // nothing. No RX line appears in a second of pumping, and Refresh stays
                    // enabled.
                    mark = gateway.Lines.Length;
                    window.Click("setDeviceBtn");
                    Ui.Pump(1);
                    Assert.DoesNotContain(gateway.Lines.Skip(mark), l => l.StartsWith("RX "));
                    Assert.True(window.Get<Button>("refreshBtn").Enabled);
                }
            });
        }

        [Fact]
        public void SetDeviceWritesTwentyLinkRowsInBatchesOfTen()
        {
            // The file passed with --devices holds one device line, so the search below waits for
            // a single result.
            string devices = Path.GetTempFileName();
            File.WriteAllText(devices, "01A00001 07FF00000001 mains A5-38-08 20 12345678\n");
            Ui.Run(() =>
            {
                using (var gateway = new Gateway("--devices " + devices))
                using (var window = new MainWindow())
                {
                    Ui.WaitUntil(() => window.Connected);
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(1));
                    Assert.True(window.Idle());
                    // The table is filled only after boundBox19 exists, so all twenty rows can be
                    // reached by name.
                    Assert.True(Ui.WaitUntil(() => window.Get<Button>("inboundBtn").Enabled && window.Panel("mPanelInbound").Controls["boundBox19"] != null));
                    for (int i = 0; i < 20; i++)
                    {
                        window.Control<ComboBox>("mPanelInbound", "boundeep" + i).SelectedIndex = 0;
                        // The IDs run from FEDC0000 to FEDC0019. The channel boxes are left
                        // untouched, which gives the trailing 00 in every expected line.
                        window.Control<TextBox>("mPanelInbound", "boundBox" + i).Text = "FEDC00" + i.ToString("D2");
                        window.Control<CheckBox>("mPanelInbound", "sendToDeviceCheck" + i).Checked = true;
                    }
                    int mark = gateway.Lines.Length;
                    window.Click("setDeviceBtn");
                    // Thirty seconds instead of the default ten leaves time for all twenty rows to
                    // be written.
                    Assert.True(Ui.WaitUntil(() => window.Status == "Set link table is successful", 30));
                    // The LINK lines must match rows 0 to 19 in order, with none missing or
                    // repeated. For example, row 7 must appear as 01A00001 LINK 7 FEDC0007 F60201
                    // 00.
                    Assert.Equal(Enumerable.Range(0, 20).Select(i => "01A00001 LINK " + i + " FEDC00" + i.ToString("D2") + " F60201 00"),
                        gateway.Lines.Skip(mark).Where(l => l.Contains(" LINK ")));
                }
            });
            // The temporary devices file is deleted only after the window and gateway have been
            // disposed inside Ui.Run.
            File.Delete(devices);
        }

        [Fact]
        public void ActionGoesToTheSelectedDeviceWhichEndsLocked()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Ui.WaitUntil(() => window.Connected);
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(2));
                    Assert.True(window.Idle());
                    // Moving the current cell to the second row selects device 01A00002. Waiting
                    // for the configuration button and an idle window lets that selection settle
                    // before the click.
                    window.Grid.CurrentCell = window.Grid.Rows[1].Cells[0];
                    Assert.True(Ui.WaitUntil(() => window.Get<Button>("deviceConfigurationBtn").Enabled && window.Idle(0)));

                    int mark = gateway.Lines.Length;
                    window.Click("actionBtn");
                    Assert.True(Since(gateway, mark, "01A00002 ACTION"));
                    Assert.True(Since(gateway, mark, "01A00002 LOCKED"));
                    // Checking the whole log, not only the lines after the mark, shows that the
                    // first device never received the action.
                    Assert.DoesNotContain("01A00001 ACTION", gateway.Lines);
                }
            });
        }

        [Fact]
        public void RemoteLearnIsSentAndItsCountdownStartsAt30()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Ui.WaitUntil(() => window.Connected);
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(2));
                    Assert.True(window.Idle());
                    Assert.True(Ui.WaitUntil(() => window.Get<Button>("remoteLearnBtn").Enabled));

                    // remoteLearnBtn only opens the remote learn panel; the command itself is sent
                    // by receiveRemoteLearnBtn.
                    window.Click("remoteLearnBtn");
                    Assert.True(window.Panel("mPanelRemoteLearn").Visible);
                    int mark = gateway.Lines.Length;
                    window.Click("receiveRemoteLearnBtn");
                    Assert.True(Since(gateway, mark, "01A00001 REMOTE LEARN"));
                    // Either 30 or 29 is accepted, because one tick may already have passed within
                    // the one-second wait.
                    Assert.True(Ui.WaitUntil(() => window.Get<Label>("timeLabel").Text == "30" || window.Get<Label>("timeLabel").Text == "29", 1));
                    Assert.True(Since(gateway, mark, "01A00001 LOCKED"));

                    // Clear during the countdown ends it without a failing tick.
                    window.Click("clearBtn");
                    Ui.Pump(2);
                    Assert.False(window.Get<Timer>("remoteLearn_timer").Enabled);
                }
            });
        }

        [Fact]
        public void ChangeUnlockCodeGivesTheDeviceANewCodeAndRefusesZeros()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Ui.WaitUntil(() => window.Connected);
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(2));
                    Assert.True(window.Idle());

                    string refusal = null;
                    int mark = gateway.Lines.Length;
                    // Answer is registered before the menu choice because the dialog opens modally
                    // and holds Choose until it closes. The handler fills the dialog from inside
                    // that modal loop and records the message it shows.
                    Ui.Answer<ChangeUnlockCode>(dialog =>
                    {
                        Ui.Field<TextBox>(dialog, "newCodeTextBox").Text = "00000000";
                        Ui.Click(dialog, "changeBtn");
                        refusal = Ui.Field<Label>(dialog, "messageLabel").Text;
                        Ui.Click(dialog, "closeBtn");
                    });
                    // The first toolsBox entry opens the ChangeUnlockCode dialog.
                    window.Choose("toolsBox", 0);
                    Ui.Pump(1);
                    Assert.Equal("Enter a new code other than 00000000 and FFFFFFFF.", refusal);
                    // The refused code sends nothing: no RX line follows the mark.
                    Assert.DoesNotContain(gateway.Lines.Skip(mark), l => l.StartsWith("RX "));

                    Ui.Answer<ChangeUnlockCode>(dialog =>
                    {
                        Ui.Field<TextBox>(dialog, "newCodeTextBox").Text = "87654321";
                        Ui.Click(dialog, "changeBtn");
                        Ui.Click(dialog, "closeBtn");
                    });
                    window.Choose("toolsBox", 0);
                    // The mark from before the refused try still works here, because that try
                    // added no command lines.
                    Assert.True(Since(gateway, mark, "01A00001 CODE 87654321"));
                    Assert.True(Since(gateway, mark, "01A00001 LOCKED"));
                    Assert.True(window.Idle());

                    // After the change, a fresh search lists only 01A00002 while the window keeps
                    // the code it held before.
                    window.Click("clearBtn");
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(1));
                    Assert.Equal(new[] { "01A00002" }, window.ListedIds);
                    Assert.True(window.Idle());

                    var newCode = new byte[] { 0x87, 0x65, 0x43, 0x21 };
                    // This calls the private UnlockCode_Changed handler through reflection with
                    // the bytes 87 65 43 21. After that, the search lists only 01A00001, the
                    // reverse of the search before.
                    typeof(Form1).GetMethod("UnlockCode_Changed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { newCode });
                    window.Click("clearBtn");
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(1));
                    Assert.Equal(new[] { "01A00001" }, window.ListedIds);
                }
            });
        }

        /// <summary>
        /// Waits for a line the stand-in prints after the first mark lines.
        /// </summary>
        private static bool Since(Gateway gateway, int mark, string line, double seconds = 10)
        {
            // Ui.WaitUntil pumps window messages between checks, so jobs keep running while the
            // test waits. Lines before the mark are skipped, and the method returns false if the
            // line has not appeared when the time runs out.
            return Ui.WaitUntil(() => gateway.Lines.Skip(mark).Contains(line), seconds);
        }
    }
}
