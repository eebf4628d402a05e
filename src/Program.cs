using System;
using System.Windows.Forms;
using log4net.Config;

namespace ProComm
{
    static class Program
    {
        /// <summary>
        /// Log4net is set up from App.config before the main window writes its first line.
        /// </summary>
        [STAThread]
        static void Main()
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
