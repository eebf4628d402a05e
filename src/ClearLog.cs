using MetroFramework.Forms;
using ProComm.LOG2;
using System;
using System.IO;

namespace ProComm
{
	/// <summary>
	/// Asks whether to clear the log file.
	/// </summary>
	public partial class ClearLog : MetroForm
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ClearLog()
		{
			InitializeComponent();
		}

		private void YesClearLogBtn_Click(object sender, EventArgs e)
		{
			try
			{
				string logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ProComm", "logFile.txt");
				EmptyLogFile(logFile);
			}
			catch (Exception ex)
			{
				LogHelper.StoreLogError(ex.Message);
			}
			Close();
		}

		/// <summary>
		/// Empties the file without deleting it; log4net opens it only to write a line (minimal
		/// lock in App.config), so its next line starts the file again.
		/// </summary>
		private static void EmptyLogFile(string logFile)
		{
			if (File.Exists(logFile))
				File.WriteAllText(logFile, "");
		}
	}
}
