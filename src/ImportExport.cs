using MetroFramework.Forms;
using ProComm.LOG2;
using System;

namespace ProComm
{
	/// <summary>
	/// Chooses between importing the configuration panels from an XML file and exporting them.
	/// </summary>
	public partial class ImportExport : MetroForm
	{
		public delegate void Export(bool include);
		public event Export OnExport;

		public delegate void Import();
		public event Import OnImport;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="isMain">True for a mains-powered device type; only those have a link
		/// table, so only then can it be included in the export.</param>
		public ImportExport(bool isMain)
		{
			InitializeComponent();

			includeCheckBox.Enabled = isMain;
		}

		private void ImportBtn_Click(object sender, EventArgs e)
		{
			LogHelper.StoreLog("Import button is clicked");
			OnImport?.Invoke();
			Close();
		}

		private void ExportBtn_Click(object sender, EventArgs e)
		{
			bool include = includeCheckBox.Enabled && includeCheckBox.Checked;
			LogHelper.StoreLog("Export button is clicked" + (include ? ", link table included" : ""));
			OnExport?.Invoke(include);
			Close();
		}
	}
}
