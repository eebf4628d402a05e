using MetroFramework.Forms;

namespace ProComm
{
	/// <summary>
	/// Shown when an ID entered with Add by ID is already in the device list.
	/// </summary>
	public partial class DeviceAlreadyInList : MetroForm
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DeviceAlreadyInList()
		{
			// The form only shows a fixed notice; its OK button returns DialogResult.OK.
			InitializeComponent();
		}
	}
}
