using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ProComm.Tests
{
    /// <summary>
    /// The program's main window, shown as the program shows it, reached by its field names.
    /// </summary>
    sealed class MainWindow : IDisposable
    {
        public readonly Form1 Form;

        /// <summary>
        /// The program reads its catalogue from Resources beside its executable, which in a test
        /// run is the test host: a link there points at the catalogue of this build (each run
        /// points it anew; the test host ends without running exit handlers).
        /// </summary>
        static MainWindow()
        {
            string beside = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Resources");
            string ours = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
            if (Path.GetFullPath(beside) != Path.GetFullPath(ours))
            {
                Process.Start("ln", "-sfn \"" + ours + "\" \"" + beside + "\"").WaitForExit();
            }
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProComm.exe.config")));
        }

        public MainWindow()
        {
            Form = new Form1();
            Form.Show();
            Ui.WaitUntil(() => Form.Visible);
        }

        public T Get<T>(string field)
        {
            return Ui.Field<T>(Form, field);
        }

        public void Click(string button)
        {
            Ui.Click(Form, button);
            Application.DoEvents();
        }

        public void Choose(string combo, int index)
        {
            Get<ComboBox>(combo).SelectedIndex = index;
            Application.DoEvents();
        }

        public string Status => Get<Label>("statusArea_Label").Text;

        public DataGridView Grid => Get<DataGridView>("metroGrid1");

        public string[] ListedIds => Grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)).ToArray();

        public Panel Panel(string name) => Get<Panel>(name);

        /// <summary>
        /// A control of a section panel by the name the program gave it.
        /// </summary>
        public T Control<T>(string panel, string name) where T : Control
        {
            return (T)Panel(panel).Controls[name];
        }

        public bool Connected => Get<Label>("bottomBarLabel").Text.StartsWith("Connected to ");

        /// <summary>
        /// Chooses the EnOcean device type, as a user does before every job.
        /// </summary>
        public void ChooseType(string type)
        {
            Choose("deviceTypeBox", Get<ComboBox>("deviceTypeBox").Items.IndexOf(type));
        }

        /// <summary>
        /// Find, until the listed devices' panels are built and the window is usable again.
        /// </summary>
        public bool Find(int devices)
        {
            Click("findDeviceBtn");
            return Ui.WaitUntil(() => Grid.Rows.Count == devices && Get<Button>("deviceConfigurationBtn").Enabled &&
                                      Get<Button>("refreshBtn").Enabled, 20);
        }

        /// <summary>
        /// Waits until the running remote job is over and the device locked again.
        /// </summary>
        public bool Idle(double seconds = 20)
        {
            return Ui.WaitUntil(() => Get<Button>("refreshBtn").Enabled && Status == "Device Status Area", seconds);
        }

        /// <summary>
        /// Closes the window and, as the end of the program would, its serial port.
        /// </summary>
        public void Dispose()
        {
            Get<HAL.SerialPortCommunication>("serialPort")?.Dispose();
            Form.Close();
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
