using MetroFramework.Forms;
using ProComm.LOG2;
using System;

namespace ProComm
{
	/// <summary>
	/// Shown when a search for devices ends without any device answering.
	/// </summary>
	public partial class NoDevicesFound_FindDevices : MetroForm
	{
		public delegate void OpenSettings();
		public event OpenSettings OnOpenSettings;

		public delegate void TryAgain();
		public event TryAgain OnTryAgain;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="foundDevice">True when the grid already lists a device. Settings is only
		/// offered when it is false: no device was ever listed, so the adaptor or the unlock code
		/// may be wrong.</param>
		public NoDevicesFound_FindDevices(bool foundDevice)
		{
			InitializeComponent();

			settingsBtn.Visible = !foundDevice;
			if (!foundDevice)
				metroTextBox1.Text += " If no device was ever found, check the adaptor and the unlock code in Settings.";
		}

		private void TryAgainBtn_Click(object sender, EventArgs e)
		{
			LogHelper.StoreLog("Try again button is clicked");
			OnTryAgain?.Invoke();
			Close();
		}

		private void SettingsBtn_Click(object sender, EventArgs e)
		{
			LogHelper.StoreLog("Settings button is clicked");
			OnOpenSettings?.Invoke();
			Close();
		}
	}
}
