using MetroFramework.Forms;
using ProComm.LOG2;
using System;

namespace ProComm
{
	/// <summary>
	/// Shown after the last unlock attempt when the device did not unlock.
	/// </summary>
	public partial class DeviceUnlockFail : MetroForm
	{
		public delegate void OpenSettings();
		public event OpenSettings OnOpenSettings;

		/// <summary>
		/// Constructor
		/// </summary>
		public DeviceUnlockFail()
		{
			InitializeComponent();
		}

		private void SettingsBtn_Click(object sender, EventArgs e)
		{
			LogHelper.StoreLog("Settings button is clicked");
			OnOpenSettings?.Invoke();
			Close();
		}
	}
}
