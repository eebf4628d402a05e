namespace ProComm
{
	partial class NoDevicesFound_AddByLearn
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
			this.tryAgainBtn = new MetroFramework.Controls.MetroButton();
			this.addByIdBtn = new MetroFramework.Controls.MetroButton();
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
			this.metroTextBox1.Text = "No device was learned. Press the learn button of the device while the countdown runs, or add the device by its ID.";
			this.metroTextBox1.UseSelectable = true;
			// 
			// tryAgainBtn
			// 
			this.tryAgainBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.tryAgainBtn.Location = new System.Drawing.Point(45, 140);
			this.tryAgainBtn.Name = "tryAgainBtn";
			this.tryAgainBtn.Size = new System.Drawing.Size(140, 40);
			this.tryAgainBtn.TabIndex = 2;
			this.tryAgainBtn.TabStop = false;
			this.tryAgainBtn.Text = "Try again";
			this.tryAgainBtn.UseSelectable = true;
			this.tryAgainBtn.Click += new System.EventHandler(this.TryAgainBtn_Click);
			// 
			// addByIdBtn
			// 
			this.addByIdBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.addByIdBtn.Location = new System.Drawing.Point(191, 140);
			this.addByIdBtn.Name = "addByIdBtn";
			this.addByIdBtn.Size = new System.Drawing.Size(140, 40);
			this.addByIdBtn.TabIndex = 3;
			this.addByIdBtn.TabStop = false;
			this.addByIdBtn.Text = "Add by ID";
			this.addByIdBtn.UseSelectable = true;
			this.addByIdBtn.Click += new System.EventHandler(this.AddByIdBtn_Click);
			// 
			// okBtn
			// 
			this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(337, 140);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(140, 40);
			this.okBtn.TabIndex = 4;
			this.okBtn.TabStop = false;
			this.okBtn.Text = "OK";
			this.okBtn.UseSelectable = true;
			// 
			// NoDevicesFound_AddByLearn
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 200);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.addByIdBtn);
			this.Controls.Add(this.tryAgainBtn);
			this.Controls.Add(this.metroTextBox1);
			this.Name = "NoDevicesFound_AddByLearn";
			this.Resizable = false;
			this.Text = "No device learned";
			this.ResumeLayout(false);

		}

		#endregion

		private MetroFramework.Controls.MetroTextBox metroTextBox1;
		private MetroFramework.Controls.MetroButton tryAgainBtn;
		private MetroFramework.Controls.MetroButton addByIdBtn;
		private MetroFramework.Controls.MetroButton okBtn;
	}
}
