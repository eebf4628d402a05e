using MetroFramework.Forms;
using ProComm.API.Common;
using ProComm.HAL;
using ProComm.LOG2;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ProComm
{
	/// <summary>
	/// Sends a new unlock code to one of the listed devices. The program's own stored code is
	/// not changed here; that is done in Settings.
	/// </summary>
	public partial class ChangeUnlockCode : MetroForm
	{
		/// <summary>
		/// Serial port
		/// </summary>
		private SerialPortCommunication m_serialPort = null;

		/// <summary>
		/// The code the devices are unlocked with now
		/// </summary>
		private byte[] m_unlockCode = new byte[4];

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="deviceIds">IDs of the listed devices; the selected device comes first.</param>
		/// <param name="deviceType">Device type shown in the window.</param>
		/// <param name="unlockCode">Current unlock code (4 bytes).</param>
		/// <param name="serialPort">Open port of the gateway.</param>
		public ChangeUnlockCode(List<string> deviceIds, string deviceType, byte[] unlockCode, SerialPortCommunication serialPort)
		{
			InitializeComponent();

			m_serialPort = serialPort;
			Array.Copy(unlockCode, 0, m_unlockCode, 0, 4);

			deviceTypeLabel.Text = deviceType;
			if (deviceIds != null && deviceIds.Count > 0)
			{
				deviceIdBox.Items.AddRange(deviceIds.ToArray());
				deviceIdBox.SelectedIndex = 0;
			}
		}

		private void NewCodeTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			Common.CheckHexInput(sender, e);
		}

		/// <summary>
		/// Unlocks the chosen device with the current code, sends the new code 500 ms later and
		/// locks the device with the new code 500 ms after that.
		/// </summary>
		private void ChangeBtn_Click(object sender, EventArgs e)
		{
			try
			{
				LogHelper.StoreLog("Change unlock code button is clicked");

				// The same rule as the Settings window: a short entry is padded with zeros on the
				// right, and empty, 00000000 and FFFFFFFF are refused.
				string code = newCodeTextBox.Text.Trim().ToUpperInvariant().PadRight(8, '0');
				if (code == "00000000" || code == "FFFFFFFF")
				{
					messageLabel.Text = "Enter a new code other than 00000000 and FFFFFFFF.";
					return;
				}
				newCodeTextBox.Text = code;

				byte[] newCode = ConvertStr.ToByteArray(code);
				if (newCode == null || newCode.Length != 4)
				{
					messageLabel.Text = "The new code must be 8 hex digits.";
					return;
				}

				string deviceIdText = Convert.ToString(deviceIdBox.SelectedItem);
				byte[] deviceId = ConvertStr.ToByteArray(deviceIdText);
				if (deviceId == null || deviceId.Length != 4)
				{
					messageLabel.Text = "Select a device ID.";
					return;
				}

				if (m_serialPort == null || !m_serialPort.IsOpened())
				{
					messageLabel.Text = "The adaptor is not connected.";
					return;
				}

				Reman.Reman.Unlock(m_unlockCode, deviceId, m_serialPort);
				Reman.Reman.SetCode(newCode, deviceId, m_serialPort, 500);
				Reman.Reman.Lock(newCode, deviceId, m_serialPort, 1000);

				LogHelper.StoreLog("New unlock code is sent to device " + deviceIdText);
				messageLabel.Text = "The new code was sent to " + deviceIdText + ". Set the same code in Settings to keep unlocking this device.";
			}
			catch (Exception ex)
			{
				LogHelper.StoreLogError(ex.Message);
				messageLabel.Text = "The new code could not be sent.";
			}
		}
	}
}
