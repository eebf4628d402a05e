using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Windows.Forms;

namespace ProComm
{
	/// <summary>
	/// No Signal Received Window
	/// </summary>
	public partial class WaitingSignal : MetroForm
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public WaitingSignal()
		{
			// The form only shows a fixed notice; its OK button returns DialogResult.OK.
			InitializeComponent();
		}

		private void WaitingSignal_Load(object sender, EventArgs e)
		{

		}
	}
}
