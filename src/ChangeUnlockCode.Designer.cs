namespace ProComm
{
	partial class ChangeUnlockCode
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
			this.typeLabel = new MetroFramework.Controls.MetroLabel();
			this.deviceTypeLabel = new MetroFramework.Controls.MetroLabel();
			this.idLabel = new MetroFramework.Controls.MetroLabel();
			this.deviceIdBox = new MetroFramework.Controls.MetroComboBox();
			this.codeLabel = new MetroFramework.Controls.MetroLabel();
			this.newCodeTextBox = new MetroFramework.Controls.MetroTextBox();
			this.messageLabel = new MetroFramework.Controls.MetroLabel();
			this.changeBtn = new MetroFramework.Controls.MetroButton();
			this.closeBtn = new MetroFramework.Controls.MetroButton();
			this.SuspendLayout();
			// 
			// typeLabel
			// 
			this.typeLabel.Location = new System.Drawing.Point(23, 70);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Size = new System.Drawing.Size(130, 20);
			this.typeLabel.TabIndex = 0;
			this.typeLabel.Text = "Device type";
			// 
			// deviceTypeLabel
			// 
			this.deviceTypeLabel.FontWeight = MetroFramework.MetroLabelWeight.Bold;
			this.deviceTypeLabel.Location = new System.Drawing.Point(160, 70);
			this.deviceTypeLabel.Name = "deviceTypeLabel";
			this.deviceTypeLabel.Size = new System.Drawing.Size(316, 20);
			this.deviceTypeLabel.TabIndex = 0;
			// 
			// idLabel
			// 
			this.idLabel.Location = new System.Drawing.Point(23, 108);
			this.idLabel.Name = "idLabel";
			this.idLabel.Size = new System.Drawing.Size(130, 20);
			this.idLabel.TabIndex = 0;
			this.idLabel.Text = "Device ID";
			// 
			// deviceIdBox
			// 
			this.deviceIdBox.Location = new System.Drawing.Point(160, 103);
			this.deviceIdBox.Name = "deviceIdBox";
			this.deviceIdBox.PromptText = "Device ID";
			this.deviceIdBox.Size = new System.Drawing.Size(200, 29);
			this.deviceIdBox.TabIndex = 1;
			this.deviceIdBox.UseSelectable = true;
			// 
			// codeLabel
			// 
			this.codeLabel.Location = new System.Drawing.Point(23, 148);
			this.codeLabel.Name = "codeLabel";
			this.codeLabel.Size = new System.Drawing.Size(130, 20);
			this.codeLabel.TabIndex = 0;
			this.codeLabel.Text = "New unlock code";
			// 
			// newCodeTextBox
			// 
			this.newCodeTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.newCodeTextBox.CustomButton.Visible = false;
			this.newCodeTextBox.Location = new System.Drawing.Point(160, 145);
			this.newCodeTextBox.MaxLength = 8;
			this.newCodeTextBox.Name = "newCodeTextBox";
			this.newCodeTextBox.Size = new System.Drawing.Size(200, 25);
			this.newCodeTextBox.TabIndex = 2;
			this.newCodeTextBox.UseSelectable = true;
			this.newCodeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewCodeTextBox_KeyDown);
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(23, 185);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(453, 45);
			this.messageLabel.TabIndex = 0;
			// 
			// changeBtn
			// 
			this.changeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.changeBtn.Location = new System.Drawing.Point(191, 240);
			this.changeBtn.Name = "changeBtn";
			this.changeBtn.Size = new System.Drawing.Size(140, 40);
			this.changeBtn.TabIndex = 3;
			this.changeBtn.Text = "Change";
			this.changeBtn.UseSelectable = true;
			this.changeBtn.Click += new System.EventHandler(this.ChangeBtn_Click);
			// 
			// closeBtn
			// 
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Location = new System.Drawing.Point(337, 240);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(140, 40);
			this.closeBtn.TabIndex = 4;
			this.closeBtn.Text = "Close";
			this.closeBtn.UseSelectable = true;
			// 
			// ChangeUnlockCode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 300);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.changeBtn);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.newCodeTextBox);
			this.Controls.Add(this.codeLabel);
			this.Controls.Add(this.deviceIdBox);
			this.Controls.Add(this.idLabel);
			this.Controls.Add(this.deviceTypeLabel);
			this.Controls.Add(this.typeLabel);
			this.Name = "ChangeUnlockCode";
			this.Resizable = false;
			this.Text = "Change unlock code";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private MetroFramework.Controls.MetroLabel typeLabel;
		private MetroFramework.Controls.MetroLabel deviceTypeLabel;
		private MetroFramework.Controls.MetroLabel idLabel;
		private MetroFramework.Controls.MetroComboBox deviceIdBox;
		private MetroFramework.Controls.MetroLabel codeLabel;
		private MetroFramework.Controls.MetroTextBox newCodeTextBox;
		private MetroFramework.Controls.MetroLabel messageLabel;
		private MetroFramework.Controls.MetroButton changeBtn;
		private MetroFramework.Controls.MetroButton closeBtn;
	}
}
