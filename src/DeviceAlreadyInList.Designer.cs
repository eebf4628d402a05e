namespace ProComm
{
	partial class DeviceAlreadyInList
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
			this.metroTextBox1.Size = new System.Drawing.Size(453, 49);
			this.metroTextBox1.TabIndex = 1;
			this.metroTextBox1.Text = "This device ID is already in the list.";
			this.metroTextBox1.UseSelectable = true;
			// 
			// okBtn
			// 
			this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(337, 137);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(140, 40);
			this.okBtn.TabIndex = 2;
			this.okBtn.TabStop = false;
			this.okBtn.Text = "OK";
			this.okBtn.UseSelectable = true;
			// 
			// DeviceAlreadyInList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 200);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.metroTextBox1);
			this.Name = "DeviceAlreadyInList";
			this.Resizable = false;
			this.Text = "Device already in list";
			this.ResumeLayout(false);

		}

		#endregion

		private MetroFramework.Controls.MetroTextBox metroTextBox1;
		private MetroFramework.Controls.MetroButton okBtn;
	}
}
