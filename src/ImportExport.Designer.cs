namespace ProComm
{
	partial class ImportExport
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.metroTextBox1 = new MetroFramework.Controls.MetroTextBox();
			this.includeCheckBox = new MetroFramework.Controls.MetroCheckBox();
			this.importBtn = new MetroFramework.Controls.MetroButton();
			this.exportBtn = new MetroFramework.Controls.MetroButton();
			this.cancelBtn = new MetroFramework.Controls.MetroButton();
			this.SuspendLayout();
			// 
			// metroTextBox1
			// 
			this.metroTextBox1.CustomButton.Visible = false;
			this.metroTextBox1.Enabled = false;
			this.metroTextBox1.Location = new System.Drawing.Point(23, 63);
			this.metroTextBox1.Multiline = true;
			this.metroTextBox1.Name = "metroTextBox1";
			this.metroTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.metroTextBox1.Size = new System.Drawing.Size(453, 49);
			this.metroTextBox1.TabIndex = 1;
			this.metroTextBox1.Text = "Import the device configuration from an XML file, or export it to one.";
			this.metroTextBox1.UseSelectable = true;
			// 
			// includeCheckBox
			// 
			this.includeCheckBox.AutoSize = true;
			this.includeCheckBox.FontSize = MetroFramework.MetroCheckBoxSize.Medium;
			this.includeCheckBox.Location = new System.Drawing.Point(23, 120);
			this.includeCheckBox.Name = "includeCheckBox";
			this.includeCheckBox.Size = new System.Drawing.Size(150, 20);
			this.includeCheckBox.TabIndex = 2;
			this.includeCheckBox.Text = "Include link table";
			this.includeCheckBox.UseSelectable = true;
			// 
			// importBtn
			// 
			this.importBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.importBtn.Location = new System.Drawing.Point(45, 150);
			this.importBtn.Name = "importBtn";
			this.importBtn.Size = new System.Drawing.Size(140, 40);
			this.importBtn.TabIndex = 3;
			this.importBtn.TabStop = false;
			this.importBtn.Text = "Import";
			this.importBtn.UseSelectable = true;
			this.importBtn.Click += new System.EventHandler(this.ImportBtn_Click);
			// 
			// exportBtn
			// 
			this.exportBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.exportBtn.Location = new System.Drawing.Point(191, 150);
			this.exportBtn.Name = "exportBtn";
			this.exportBtn.Size = new System.Drawing.Size(140, 40);
			this.exportBtn.TabIndex = 4;
			this.exportBtn.TabStop = false;
			this.exportBtn.Text = "Export";
			this.exportBtn.UseSelectable = true;
			this.exportBtn.Click += new System.EventHandler(this.ExportBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(337, 150);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(140, 40);
			this.cancelBtn.TabIndex = 5;
			this.cancelBtn.TabStop = false;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.UseSelectable = true;
			// 
			// ImportExport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 210);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.exportBtn);
			this.Controls.Add(this.importBtn);
			this.Controls.Add(this.includeCheckBox);
			this.Controls.Add(this.metroTextBox1);
			this.Name = "ImportExport";
			this.Resizable = false;
			this.Text = "Import / Export";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private MetroFramework.Controls.MetroTextBox metroTextBox1;
		private MetroFramework.Controls.MetroCheckBox includeCheckBox;
		private MetroFramework.Controls.MetroButton importBtn;
		private MetroFramework.Controls.MetroButton exportBtn;
		private MetroFramework.Controls.MetroButton cancelBtn;
	}
}
