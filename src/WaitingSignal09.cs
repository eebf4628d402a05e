using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Linq;
using System.Windows.Forms;
using ProComm.HAL;
using ProComm.LOG2;

namespace ProComm
{
	/// <summary>
	/// Waiting For Learn Signal Window
	/// </summary>
	public partial class WaitingSignal09 : MetroForm
	{

		/// <summary>
		/// Serial port
		/// </summary>
		private SerialPortCommunication m_serialPort = null;

		/// <summary>
		/// Device Id
		/// </summary>
		private byte[] m_deviceId = new byte[4];

		/// <summary>
		/// Constructor
		/// </summary>
		public WaitingSignal09(SerialPortCommunication serialPort, byte[] deviceId)
		{
			InitializeComponent();
			if (deviceId == null)
				this.Close();
			if (serialPort == null || serialPort.IsOpened() == false)
				this.Close();

			Array.Copy(deviceId, 0, m_deviceId, 0, 4);
			m_serialPort = serialPort;
			// The handler is removed on close, timeout and learn signal.
			m_serialPort.OnDeviceDataArrayReceived += SerialPort_DataReceived;
		}

		private void waitingSignal09_Load(object sender, EventArgs e)
		{

		}

		private void waitingTimer_Tick(object sender, EventArgs e)
		{
			// Ticks every 1000 ms from 30, so the window stops listening and closes after about 30
			// seconds; the serial port stays the caller's.
			waitingTime--;
			if (waitingTime == 0)
			{
				m_serialPort.OnDeviceDataArrayReceived -= SerialPort_DataReceived;
				this.Close();
			}
		}

		/// <summary>
		/// Passes the received data to the UI thread.
		/// </summary>
		/// <param name="dataArrayReceived">Received data.</param>
		private void SerialPort_DataReceived(byte[] dataArrayReceived)
		{
			// Data arrives off the UI thread; BeginInvoke moves handling, including Close, onto
			// the form's thread.
			this.BeginInvoke(new MethodInvoker(() => GetDataReceived(dataArrayReceived)));
		}

		/// <summary>
		/// Closes the window when the device sends its learn signal.
		/// </summary>
		/// <param name="dataArrayReceived">Received data.</param>
		private void GetDataReceived(byte[] dataArrayReceived)
		{
			try
			{
				Telegram telegram = new Telegram();
				if (!telegram.Analyse(dataArrayReceived))
					return;

				// Only telegrams whose 4-byte ID matches the device passed in are considered.
				if ((telegram.DeviceId == null) || (telegram.DeviceId.Length != 4))
					return;

				if (!telegram.DeviceId.SequenceEqual(m_deviceId))
					return;

				// A first data byte of 9 marks the learn signal.
				if (telegram.Data[0] == 9)
				{
					m_serialPort.OnDeviceDataArrayReceived -= SerialPort_DataReceived;
					this.Close();
				}
			}
			catch (Exception err)
			{
				LogHelper.StoreLogError(err.Message, "C:\\svn\\Dorvelio\\Pro-Comm\\trunk\\SourceCode\\WindowsFormsApp1\\waitingSignal09.cs", "GetDataReceived");
			}
		}

		private void WaitingSignal09_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Also covers closing through the OK button.
			m_serialPort.OnDeviceDataArrayReceived -= SerialPort_DataReceived;
		}
	}
}
