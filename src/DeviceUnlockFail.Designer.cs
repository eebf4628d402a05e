namespace ProComm
{
	partial class DeviceUnlockFail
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
			this.settingsBtn = new MetroFramework.Controls.MetroButton();
			this.okBtn = new MetroFramework.Controls.MetroButton();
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
			this.metroTextBox1.Size = new System.Drawing.Size(453, 65);
			this.metroTextBox1.TabIndex = 1;
			this.metroTextBox1.Text = "The device did not unlock. Its unlock code may differ from the one set in Settings.";
			this.metroTextBox1.UseSelectable = true;
			// 
			// settingsBtn
			// 
			this.settingsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.settingsBtn.Location = new System.Drawing.Point(191, 140);
			this.settingsBtn.Name = "settingsBtn";
			this.settingsBtn.Size = new System.Drawing.Size(140, 40);
			this.settingsBtn.TabIndex = 2;
			this.settingsBtn.TabStop = false;
			this.settingsBtn.Text = "Settings";
			this.settingsBtn.UseSelectable = true;
			this.settingsBtn.Click += new System.EventHandler(this.SettingsBtn_Click);
			// 
			// okBtn
			// 
			this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(337, 140);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(140, 40);
			this.okBtn.TabIndex = 3;
			this.okBtn.TabStop = false;
			this.okBtn.Text = "OK";
			this.okBtn.UseSelectable = true;
			// 
			// DeviceUnlockFail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 200);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.settingsBtn);
			this.Controls.Add(this.metroTextBox1);
			this.Name = "DeviceUnlockFail";
			this.Resizable = false;
			this.Text = "Unlocking failed";
			this.ResumeLayout(false);

		}

		#endregion

		private MetroFramework.Controls.MetroTextBox metroTextBox1;
		private MetroFramework.Controls.MetroButton settingsBtn;
		private MetroFramework.Controls.MetroButton okBtn;
	}
}
