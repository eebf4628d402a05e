namespace ProComm
{
	partial class UpdateDdf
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
			this.ddfLabel = new MetroFramework.Controls.MetroLabel();
			this.ddfNameLabel = new MetroFramework.Controls.MetroLabel();
			this.newLabel = new MetroFramework.Controls.MetroLabel();
			this.newFileLabel = new MetroFramework.Controls.MetroLabel();
			this.messageLabel = new MetroFramework.Controls.MetroLabel();
			this.browseBtn = new MetroFramework.Controls.MetroButton();
			this.updateBtn = new MetroFramework.Controls.MetroButton();
			this.cancelBtn = new MetroFramework.Controls.MetroButton();
			this.SuspendLayout();
			// 
			// ddfLabel
			// 
			this.ddfLabel.Location = new System.Drawing.Point(23, 70);
			this.ddfLabel.Name = "ddfLabel";
			this.ddfLabel.Size = new System.Drawing.Size(100, 20);
			this.ddfLabel.TabIndex = 0;
			this.ddfLabel.Text = "DDF file";
			// 
			// ddfNameLabel
			// 
			this.ddfNameLabel.AutoEllipsis = true;
			this.ddfNameLabel.FontWeight = MetroFramework.MetroLabelWeight.Bold;
			this.ddfNameLabel.Location = new System.Drawing.Point(130, 70);
			this.ddfNameLabel.Name = "ddfNameLabel";
			this.ddfNameLabel.Size = new System.Drawing.Size(346, 20);
			this.ddfNameLabel.TabIndex = 0;
			// 
			// newLabel
			// 
			this.newLabel.Location = new System.Drawing.Point(23, 98);
			this.newLabel.Name = "newLabel";
			this.newLabel.Size = new System.Drawing.Size(100, 20);
			this.newLabel.TabIndex = 0;
			this.newLabel.Text = "New file";
			// 
			// newFileLabel
			// 
			this.newFileLabel.AutoEllipsis = true;
			this.newFileLabel.Location = new System.Drawing.Point(130, 98);
			this.newFileLabel.Name = "newFileLabel";
			this.newFileLabel.Size = new System.Drawing.Size(346, 20);
			this.newFileLabel.TabIndex = 0;
			this.newFileLabel.Text = "Browse for the XML file";
			// 
			// messageLabel
			// 
			this.messageLabel.ForeColor = System.Drawing.Color.Red;
			this.messageLabel.Location = new System.Drawing.Point(23, 126);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(453, 20);
			this.messageLabel.TabIndex = 0;
			this.messageLabel.UseCustomForeColor = true;
			// 
			// browseBtn
			// 
			this.browseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.browseBtn.Location = new System.Drawing.Point(45, 155);
			this.browseBtn.Name = "browseBtn";
			this.browseBtn.Size = new System.Drawing.Size(140, 40);
			this.browseBtn.TabIndex = 1;
			this.browseBtn.TabStop = false;
			this.browseBtn.Text = "Browse";
			this.browseBtn.UseSelectable = true;
			this.browseBtn.Click += new System.EventHandler(this.BrowseBtn_Click);
			// 
			// updateBtn
			// 
			this.updateBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.updateBtn.Enabled = false;
			this.updateBtn.Location = new System.Drawing.Point(191, 155);
			this.updateBtn.Name = "updateBtn";
			this.updateBtn.Size = new System.Drawing.Size(140, 40);
			this.updateBtn.TabIndex = 2;
			this.updateBtn.TabStop = false;
			this.updateBtn.Text = "Update";
			this.updateBtn.UseSelectable = true;
			this.updateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(337, 155);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(140, 40);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.TabStop = false;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.UseSelectable = true;
			// 
			// UpdateDdf
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 215);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.updateBtn);
			this.Controls.Add(this.browseBtn);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.newFileLabel);
			this.Controls.Add(this.newLabel);
			this.Controls.Add(this.ddfNameLabel);
			this.Controls.Add(this.ddfLabel);
			this.Name = "UpdateDdf";
			this.Resizable = false;
			this.Text = "Update DDF";
			this.ResumeLayout(false);

		}

		#endregion

		private MetroFramework.Controls.MetroLabel ddfLabel;
		private MetroFramework.Controls.MetroLabel ddfNameLabel;
		private MetroFramework.Controls.MetroLabel newLabel;
		private MetroFramework.Controls.MetroLabel newFileLabel;
		private MetroFramework.Controls.MetroLabel messageLabel;
		private MetroFramework.Controls.MetroButton browseBtn;
		private MetroFramework.Controls.MetroButton updateBtn;
		private MetroFramework.Controls.MetroButton cancelBtn;
	}
}
