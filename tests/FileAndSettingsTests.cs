/*
 * These tests drive the program's real main window and its dialogs against a gateway process. They
 * cover three jobs: an export and import round trip of the configuration panels; the Settings
 * pages for the unlock code, log level and adaptor; and log export, log clearing and a DDF update.
 * A dialog is answered by registering Ui.Answer and AnswerFile before the click that opens it.
 * InSettings closes Settings itself and rethrows any failure from inside once the click returns.
 * The tests change state kept outside the process (stored user settings, the log and export files
 * in ConfigFolder, a catalogue DDF), and each puts back what it changed in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

namespace ProComm.Tests
{
    /// <summary>
    /// The jobs that go through files and the Settings window: Export and Import of the
    /// configuration panels, and the unlock code, log level, adaptor, log and DDF jobs of Settings.
    /// </summary>
    [Collection("Window")]
    public class FileAndSettingsTests
    {
        /// <summary>
        /// The program's per-user folder under application data, where these tests look for
        /// export.xml and logFile.txt.
        /// </summary>
        private static readonly string ConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ProComm");

        /// <summary>
        /// Mono's file dialogs may open on the Desktop folder, and where a machine has none they
        /// first show a message: the folder a user's desktop has is made here.
        /// </summary>
        static FileAndSettingsTests()
        {
            // CreateDirectory does nothing when the folder already exists, so this only matters on
            // a machine without one.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        }

        [Fact]
        public void ExportThenImportBringsThePanelsBack()
        {
            // A GUID in "N" form (32 hex digits, no hyphens) gives each run its own folder, so
            // files left by another run cannot satisfy the checks; the finally block deletes it
            // with its contents.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "procomm-export-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Ui.Run(() =>
                {
                    // The gateway constructor returns only once its port is printed, so the port
                    // exists when the window opens and connects. The using blocks dispose in
                    // reverse, closing the window and its serial port before the gateway is told
                    // to quit.
                    using (var gateway = new Gateway())
                    using (var window = new MainWindow())
                    {
                        Ui.WaitUntil(() => window.Connected);
                        window.ChooseType("Switch actuator");
                        Assert.True(window.Find(2));
                        // Waiting for the fourth inbound row control keeps Fill from writing into
                        // rows that are not built yet.
                        Assert.True(Ui.WaitUntil(() => window.Panel("mPanelInbound").Controls["boundBox3"] != null));

                        // In order: tick the second Default_State box, Operating_Mode index 2,
                        // Delay_Time 40, and inbound row 0 with id 01A00099, EEP index 1 and
                        // channel 03.
                        Fill(window, true, 2, "40", "01A00099", 1, "03");
                        string file = Path.Combine(folder, "switch.xml");
                        // Queued before the click on importExportBtn. Inside the dialog, the file
                        // answer is queued before exportBtn, so its polling timer is already
                        // running when the file dialog opens.
                        Ui.Answer<ImportExport>(dialog =>
                        {
                            Tick(Ui.Field<CheckBox>(dialog, "includeCheckBox"));
                            AnswerFile(file);
                            Ui.Click(dialog, "exportBtn");
                        });
                        window.Click("importExportBtn");
                        // Waiting for the id in the content, not only for the file, keeps a file
                        // that exists but is not yet written from passing.
                        Assert.True(Ui.WaitUntil(() => File.Exists(file) && File.ReadAllText(file).Contains("01A00099")));
                        Assert.Contains("01A00099", File.ReadAllText(Path.Combine(ConfigFolder, "export.xml")));

                        // Every value differs from the exported one, so an import that changed
                        // nothing would fail the comparison below.
                        Fill(window, false, 0, "10", "", 0, "00");
                        Import(window, file);
                        // Laid out as Shown returns them: enumValue00, enumValue01, then the Fill
                        // values. enumValue00 is expected clear because the second box was ticked
                        // before the export.
                        var exported = new object[] { false, true, 2, "40", "01A00099", 1, "03" };
                        // If this wait times out, the Assert.Equal below still fails and reports
                        // both arrays.
                        Ui.WaitUntil(() => Shown(window).SequenceEqual(exported));
                        Assert.Equal(exported, Shown(window));

                        // A file that is no export (here a DDF) is refused and changes nothing.
                        Import(window, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "DDF", "SwitchActuator.xml"));
                        // A second of message processing gives the refused import time to show any
                        // effect before the panels are compared again.
                        Ui.Pump(1);
                        Assert.Equal(exported, Shown(window));
                    }
                });
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SettingsSaveTheUnlockCodeAndLogLevelAndReconnectTheAdaptor()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    var fallback = new byte[] { 0x12, 0x34, 0x56, 0x78 };
                    var chosen = new byte[] { 0xA1, 0xB2, 0xC3, 0xD4 };
                    try
                    {
                        // These steps run inside the modal Settings window; InSettings closes it
                        // afterwards and rethrows any failed assertion here.
                        InSettings(window, settings =>
                        {
                            Ui.Click(settings, "unlockBtn");
                            var dflt = Ui.Field<CheckBox>(settings, "mCheckBoxSettingsDfltCode");
                            var code = Ui.Field<TextBox>(settings, "mTextBoxSettingsNewCode");
                            // Tick toggles, so this relies on the default box starting clear. With
                            // it ticked, the zeros typed next are replaced by the default code on
                            // save, as the asserts below show.
                            Tick(dflt);
                            code.Text = "00000000";
                            Ui.Click(settings, "saveUnlockBtn");
                            Ui.Pump(0.3);
                            Assert.Equal("12345678", code.Text);
                            Assert.Equal(fallback, window.Get<byte[]>("UnlockCode"));
                            // A new Settings instance loads the stored user settings, so this sees
                            // what was saved rather than the in-memory Default. BitConverter reads
                            // the bytes in machine order: on a little-endian machine, 12 34 56 78
                            // becomes 0x78563412.
                            Assert.Equal(BitConverter.ToUInt32(fallback, 0), new Properties.Settings().UnlockCode);

                            // This time the typed code is kept, both in the window and in the
                            // stored settings.
                            code.Text = "A1B2C3D4";
                            Ui.Click(settings, "saveUnlockBtn");
                            Assert.True(Ui.WaitUntil(() => window.Get<byte[]>("UnlockCode").SequenceEqual(chosen)));
                            Assert.Equal(BitConverter.ToUInt32(chosen, 0), new Properties.Settings().UnlockCode);
                            Assert.Equal("Light", new Properties.Settings().LogLevel);

                            Ui.Click(settings, "logBtn");
                            // Choosing an item stores the level at once, with no save button
                            // involved.
                            Ui.Field<ComboBox>(settings, "mComboBoxLogLevel").SelectedItem = "Full";
                            Assert.Equal("Full", new Properties.Settings().LogLevel);

                            Ui.Click(settings, "adaptorBtn");
                            Ui.Click(settings, "disconnectBtn");
                            Assert.True(Ui.WaitUntil(() => window.Get<Label>("bottomBarLabel").Text == "Disconnected"));
                            // The expected label names the gateway's port, so the first listed
                            // port has to be the one the gateway opened.
                            Ui.Field<ComboBox>(settings, "portsBox").SelectedIndex = 0;
                            Ui.Click(settings, "connectBtn");
                            Assert.True(Ui.WaitUntil(() => window.Get<Label>("bottomBarLabel").Text == "Connected to " + gateway.Port + " USB DORVELIO"));

                            Ui.Click(settings, "unlockBtn");
                            // Ticking the default box again brings back the fallback code without
                            // pressing save.
                            Tick(dflt);
                            Assert.True(Ui.WaitUntil(() => window.Get<byte[]>("UnlockCode").SequenceEqual(fallback)));
                            Ui.Click(settings, "logBtn");
                            Ui.Field<ComboBox>(settings, "mComboBoxLogLevel").SelectedItem = "Light";
                        });
                        // Checked after the window has closed, against the values the program
                        // stored.
                        Assert.Equal(BitConverter.ToUInt32(fallback, 0), new Properties.Settings().UnlockCode);
                        Assert.Equal("Light", new Properties.Settings().LogLevel);
                    }
                    finally
                    {
                        // Runs even when an assertion stopped the test midway, so later runs start
                        // from the fallback code and the Light level.
                        Properties.Settings.Default.UnlockCode = BitConverter.ToUInt32(fallback, 0);
                        Properties.Settings.Default.LogLevel = "Light";
                        Properties.Settings.Default.Save();
                    }
                }
            });
        }

        [Fact]
        public void SettingsExportAndClearTheLogAndUpdateADdf()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "procomm-settings-" + Guid.NewGuid().ToString("N"))).FullName;
            // A catalogue file of this build, overwritten by the update; its bytes are kept so the
            // finally block can restore them.
            string ddf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "DDF", "TemperatureSensor.xml");
            byte[] original = File.ReadAllBytes(ddf);
            try
            {
                Ui.Run(() =>
                {
                    using (var gateway = new Gateway())
                    using (var window = new MainWindow())
                    {
                        Ui.WaitUntil(() => window.Connected);
                        string log = Path.Combine(ConfigFolder, "logFile.txt");
                        string copy = Path.Combine(folder, "log.txt");
                        string newer = Path.Combine(folder, "TemperatureSensor.xml");
                        // The newer file differs from the catalogue file only by a trailing XML
                        // comment, so the final comparison shows whether the update copied it.
                        File.WriteAllText(newer, File.ReadAllText(ddf) + "<!-- updated -->");
                        InSettings(window, settings =>
                        {
                            Ui.Click(settings, "logBtn");
                            AnswerFile(copy);
                            Ui.Click(settings, "mBtnExportLog");
                            Assert.Contains(File.ReadAllLines(copy), line => line.EndsWith("Setting is loaded"));
                            // Except yields the lines of the copy that are missing from the log,
                            // so an empty result means every exported line is in the log. As a set
                            // operation, it ignores duplicates and order.
                            Assert.Empty(File.ReadAllLines(copy).Except(File.ReadAllLines(log)));

                            // Answering no must leave the log untouched; answering yes afterwards
                            // must remove the loaded message.
                            Ui.Answer<ClearLog>(dialog => Ui.Click(dialog, "noClearLogBtn"));
                            Ui.Click(settings, "clearLogBtn");
                            Assert.Contains("Setting is loaded", File.ReadAllText(log));
                            Ui.Answer<ClearLog>(dialog => Ui.Click(dialog, "yesClearLogBtn"));
                            Ui.Click(settings, "clearLogBtn");
                            Assert.DoesNotContain("Setting is loaded", File.ReadAllText(log));

                            Ui.Click(settings, "dDFBtn");
                            var ddfs = Ui.Field<ComboBox>(settings, "mComboBoxDdf");
                            // The list opens on its first DDF without choosing it: the user chooses one.
                            ddfs.SelectedIndex = ddfs.Items.Cast<FileInfo>().ToList().FindIndex(f => f.Name == "TemperatureSensor.xml");
                            // Browse opens the file dialog that AnswerFile fills with the newer
                            // file, and Update then applies it to the chosen DDF.
                            Ui.Answer<UpdateDdf>(dialog =>
                            {
                                AnswerFile(newer);
                                Ui.Click(dialog, "browseBtn");
                                Ui.Click(dialog, "updateBtn");
                            });
                            Ui.Click(settings, "updateDDFBtn");
                            Assert.Equal(File.ReadAllText(newer), File.ReadAllText(ddf));
                        });
                    }
                });
            }
            finally
            {
                // Puts the catalogue file back byte for byte before the temporary folder is
                // removed.
                File.WriteAllBytes(ddf, original);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Opens Settings from the main window, acts in it while it runs modally, then closes it;
        /// a failed assertion inside fails the test.
        /// </summary>
        private static void InSettings(MainWindow window, Action<Setting> act)
        {
            // An exception thrown inside the dialog is kept here instead of escaping the dialog's
            // handler, so the dialog still closes and the click below returns.
            Exception error = null;
            Ui.Answer<Setting>(settings =>
            {
                try
                {
                    act(settings);
                }
                catch (Exception e)
                {
                    error = e;
                }
                // Runs after success and failure alike; closing ends the modal window so the click
                // on settingsBtn can return.
                settings.Close();
            });
            window.Click("settingsBtn");
            // ExceptionDispatchInfo rethrows the kept exception with its original stack trace, so
            // the test reports the assertion that failed inside the dialog.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Sets the panels as a user does: the Default_State choice, Operating_Mode, Delay_Time and
        /// the first inbound row.
        /// </summary>
        private static void Fill(MainWindow window, bool secondState, int mode, string delay, string id, int eep, string channel)
        {
            // Tick toggles, so it is called only when the wanted box is not already checked;
            // otherwise it would clear it.
            var state = window.Control<CheckBox>("mPanelDeviceConfiguration", secondState ? "enumValue01" : "enumValue00");
            if (!state.Checked)
                Tick(state);
            window.Control<ComboBox>("mPanelDeviceConfiguration", "combo1").SelectedIndex = mode;
            window.Control<TextBox>("mPanelDeviceConfiguration", "scaleBox2").Text = delay;
            window.Control<TextBox>("mPanelInbound", "boundBox0").Text = id;
            window.Control<ComboBox>("mPanelInbound", "boundeep0").SelectedIndex = eep;
            window.Control<TextBox>("mPanelInbound", "boundChannel0").Text = channel;
            // Processes the messages the edits queued, so their handlers have run before the
            // caller continues.
            Application.DoEvents();
        }

        /// <summary>
        /// The values are boxed in an object array. SequenceEqual and Assert.Equal compare them
        /// with Equals, so a boxed 2 matches another boxed 2 and strings compare by content.
        /// </summary>
        private static object[] Shown(MainWindow window)
        {
            return new object[]
            {
                window.Control<CheckBox>("mPanelDeviceConfiguration", "enumValue00").Checked,
                window.Control<CheckBox>("mPanelDeviceConfiguration", "enumValue01").Checked,
                window.Control<ComboBox>("mPanelDeviceConfiguration", "combo1").SelectedIndex,
                window.Control<TextBox>("mPanelDeviceConfiguration", "scaleBox2").Text,
                window.Control<TextBox>("mPanelInbound", "boundBox0").Text,
                window.Control<ComboBox>("mPanelInbound", "boundeep0").SelectedIndex,
                window.Control<TextBox>("mPanelInbound", "boundChannel0").Text
            };
        }

        /// <summary>
        /// The file answer and importBtn are queued inside the dialog before importExportBtn opens
        /// it.
        /// </summary>
        private static void Import(MainWindow window, string file)
        {
            Ui.Answer<ImportExport>(dialog =>
            {
                AnswerFile(file);
                Ui.Click(dialog, "importBtn");
            });
            window.Click("importExportBtn");
        }

        /// <summary>
        /// A user's click on a check box: it toggles and raises Click.
        /// </summary>
        private static void Tick(CheckBox box)
        {
            // Setting Checked raises only CheckedChanged, not Click, so the protected OnClick is
            // invoked by reflection to run any Click handlers as a real click does.
            typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Answers the next open or save file dialog with a full path, as a user types it into the
        /// file name box and presses Open or Save. Mono's file dialogs are managed: a form of the
        /// internal type CommonDialog.DialogForm whose owner is the FileDialog.
        /// </summary>
        private static void AnswerFile(string path)
        {
            // A Windows Forms timer ticks through the message loop, which also runs while the
            // modal file dialog is open, so it can look for the dialog every 100 ms.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                // No visible dialog yet, so the timer keeps polling.
                if (form == null)
                    return;
                // Stopped and disposed at the first dialog found, so each AnswerFile call answers
                // one dialog.
                timer.Stop();
                timer.Dispose();
                // The owner field leads from the dialog form back to the FileDialog holding the
                // file name box and the Open/Save button.
                object dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                FieldInfo name = typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo button = typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance);
                ((ComboBox)name.GetValue(dialog)).Text = path;
                ((Button)button.GetValue(dialog)).PerformClick();
            };
            timer.Start();
        }
    }
}
