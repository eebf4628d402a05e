namespace ProComm
{
	partial class AddDeviceById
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
			this.idLabel = new MetroFramework.Controls.MetroLabel();
			this.idTextBox = new MetroFramework.Controls.MetroTextBox();
			this.messageLabel = new MetroFramework.Controls.MetroLabel();
			this.addBtn = new MetroFramework.Controls.MetroButton();
			this.cancelBtn = new MetroFramework.Controls.MetroButton();
			this.SuspendLayout();
			// 
			// idLabel
			// 
			this.idLabel.AutoSize = true;
			this.idLabel.Location = new System.Drawing.Point(23, 70);
			this.idLabel.Name = "idLabel";
			this.idLabel.Size = new System.Drawing.Size(150, 20);
			this.idLabel.TabIndex = 0;
			this.idLabel.Text = "Device ID (8 hex digits)";
			// 
			// idTextBox
			// 
			this.idTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.idTextBox.CustomButton.Visible = false;
			this.idTextBox.Location = new System.Drawing.Point(23, 95);
			this.idTextBox.MaxLength = 8;
			this.idTextBox.Name = "idTextBox";
			this.idTextBox.Size = new System.Drawing.Size(200, 25);
			this.idTextBox.TabIndex = 1;
			this.idTextBox.UseSelectable = true;
			this.idTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IdTextBox_KeyDown);
			// 
			// messageLabel
			// 
			this.messageLabel.ForeColor = System.Drawing.Color.Red;
			this.messageLabel.Location = new System.Drawing.Point(23, 125);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(453, 20);
			this.messageLabel.TabIndex = 4;
			this.messageLabel.UseCustomForeColor = true;
			// 
			// addBtn
			// 
			this.addBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.addBtn.Location = new System.Drawing.Point(191, 150);
			this.addBtn.Name = "addBtn";
			this.addBtn.Size = new System.Drawing.Size(140, 40);
			this.addBtn.TabIndex = 2;
			this.addBtn.Text = "Add";
			this.addBtn.UseSelectable = true;
			this.addBtn.Click += new System.EventHandler(this.AddBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(337, 150);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(140, 40);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.UseSelectable = true;
			// 
			// AddDeviceById
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 210);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.addBtn);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.idTextBox);
			this.Controls.Add(this.idLabel);
			this.Name = "AddDeviceById";
			this.Resizable = false;
			this.Text = "Add device by ID";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private MetroFramework.Controls.MetroLabel idLabel;
		private MetroFramework.Controls.MetroTextBox idTextBox;
		private MetroFramework.Controls.MetroLabel messageLabel;
		private MetroFramework.Controls.MetroButton addBtn;
		private MetroFramework.Controls.MetroButton cancelBtn;
	}
}
