using MetroFramework.Forms;
using ProComm.LOG2;
using System;

namespace ProComm
{
	/// <summary>
	/// Shown when Add by learn ends without a device being learned.
	/// </summary>
	public partial class NoDevicesFound_AddByLearn : MetroForm
	{
		public delegate void TryAgain();
		public event TryAgain OnTryAgain;

		public delegate void AddById();
		public event AddById OnAddById;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tryAgain">Whether "Try again" is offered.</param>
		public NoDevicesFound_AddByLearn(bool tryAgain)
		{
			InitializeComponent();

			tryAgainBtn.Visible = tryAgain;
		}

		private void TryAgainBtn_Click(object sender, EventArgs e)
		{
			LogHelper.StoreLog("Try again button is clicked");
			OnTryAgain?.Invoke();
			Close();
		}

		private void AddByIdBtn_Click(object sender, EventArgs e)
		{
			LogHelper.StoreLog("Add by ID button is clicked");
			OnAddById?.Invoke();
			Close();
		}
	}
}
