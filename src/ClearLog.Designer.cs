namespace ProComm
{
	partial class ClearLog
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
			this.yesClearLogBtn = new MetroFramework.Controls.MetroButton();
			this.noClearLogBtn = new MetroFramework.Controls.MetroButton();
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
			this.metroTextBox1.Text = "Do you want to clear the log file? All the lines logged so far are removed.";
			this.metroTextBox1.UseSelectable = true;
			// 
			// yesClearLogBtn
			// 
			this.yesClearLogBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.yesClearLogBtn.Location = new System.Drawing.Point(191, 137);
			this.yesClearLogBtn.Name = "yesClearLogBtn";
			this.yesClearLogBtn.Size = new System.Drawing.Size(140, 40);
			this.yesClearLogBtn.TabIndex = 2;
			this.yesClearLogBtn.TabStop = false;
			this.yesClearLogBtn.Text = "Yes";
			this.yesClearLogBtn.UseSelectable = true;
			this.yesClearLogBtn.Click += new System.EventHandler(this.YesClearLogBtn_Click);
			// 
			// noClearLogBtn
			// 
			this.noClearLogBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.noClearLogBtn.DialogResult = System.Windows.Forms.DialogResult.No;
			this.noClearLogBtn.Location = new System.Drawing.Point(337, 137);
			this.noClearLogBtn.Name = "noClearLogBtn";
			this.noClearLogBtn.Size = new System.Drawing.Size(140, 40);
			this.noClearLogBtn.TabIndex = 3;
			this.noClearLogBtn.TabStop = false;
			this.noClearLogBtn.Text = "No";
			this.noClearLogBtn.UseSelectable = true;
			// 
			// ClearLog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 200);
			this.Controls.Add(this.noClearLogBtn);
			this.Controls.Add(this.yesClearLogBtn);
			this.Controls.Add(this.metroTextBox1);
			this.Name = "ClearLog";
			this.Resizable = false;
			this.Text = "Clear log";
			this.ResumeLayout(false);

		}

		#endregion

		private MetroFramework.Controls.MetroTextBox metroTextBox1;
		private MetroFramework.Controls.MetroButton yesClearLogBtn;
		private MetroFramework.Controls.MetroButton noClearLogBtn;
	}
}
