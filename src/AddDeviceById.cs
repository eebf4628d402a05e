using MetroFramework.Forms;
using ProComm.API.Common;
using ProComm.LOG2;
using System;
using System.Windows.Forms;

namespace ProComm
{
	/// <summary>
	/// Asks for the 8 hex digit ID of a device to add to the list.
	/// </summary>
	public partial class AddDeviceById : MetroForm
	{
		public delegate void AddId(string newId);
		public event AddId OnAddId;

		/// <summary>
		/// Constructor
		/// </summary>
		public AddDeviceById()
		{
			InitializeComponent();
		}

		private void IdTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			Common.CheckHexInput(sender, e);
		}

		/// <summary>
		/// Only 8 hex digits are accepted; the ID is passed on in upper case, as the list holds
		/// the IDs of found devices. Anything else keeps the dialog open with a message.
		/// </summary>
		private void AddBtn_Click(object sender, EventArgs e)
		{
			string newId = idTextBox.Text.Trim().ToUpperInvariant();
			if (newId.Length != 8 || ConvertStr.ToByteArray(newId) == null)
			{
				messageLabel.Text = "Enter the 8 hex digits of the device ID.";
				idTextBox.Focus();
				return;
			}

			LogHelper.StoreLog("Device ID " + newId + " is entered");
			OnAddId?.Invoke(newId);
			Close();
		}
	}
}
