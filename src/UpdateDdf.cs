using MetroFramework.Forms;
using ProComm.LOG2;
using System;
using System.IO;
using System.Windows.Forms;

namespace ProComm
{
	/// <summary>
	/// Replaces the selected DDF file with an XML file the user picks.
	/// </summary>
	public partial class UpdateDdf : MetroForm
	{
		/// <summary>
		/// Full path of the DDF file to replace
		/// </summary>
		private string m_ddfFileName = "";

		/// <summary>
		/// Full path of the replacement file
		/// </summary>
		private string m_newFileName = "";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ddfFileName">Full path of the selected DDF file.</param>
		public UpdateDdf(string ddfFileName)
		{
			InitializeComponent();

			m_ddfFileName = ddfFileName ?? "";
			ddfNameLabel.Text = Path.GetFileName(m_ddfFileName);
		}

		private void BrowseBtn_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Title = "Browse DDF file";
				openFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
				openFileDialog.FilterIndex = 1;
				openFileDialog.CheckFileExists = true;
				openFileDialog.Multiselect = false;
				if (openFileDialog.ShowDialog() != DialogResult.OK || openFileDialog.FileName == "")
					return;

				m_newFileName = openFileDialog.FileName;
			}

			newFileLabel.Text = Path.GetFileName(m_newFileName);
			messageLabel.Text = "";
			updateBtn.Enabled = m_ddfFileName != "";
		}

		private void UpdateBtn_Click(object sender, EventArgs e)
		{
			try
			{
				// Copying a file over itself would fail; it is already up to date.
				if (!string.Equals(Path.GetFullPath(m_newFileName), Path.GetFullPath(m_ddfFileName), StringComparison.OrdinalIgnoreCase))
					File.Copy(m_newFileName, m_ddfFileName, true);

				LogHelper.StoreLog("DDF file " + Path.GetFileName(m_ddfFileName) + " is updated from " + m_newFileName);
				Close();
			}
			catch (Exception ex)
			{
				LogHelper.StoreLogError(ex.Message);
				messageLabel.Text = "The DDF file could not be updated.";
			}
		}
	}
}
