namespace ProComm
{
    partial class Setting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Setting));
            this.metroButtonEnOceanSettings = new MetroFramework.Controls.MetroButton();
            this.logBtn = new MetroFramework.Controls.MetroButton();
            this.metroButton8 = new MetroFramework.Controls.MetroButton();
            this.dDFBtn = new MetroFramework.Controls.MetroButton();
            this.unlockBtn = new MetroFramework.Controls.MetroButton();
            this.adaptorBtn = new MetroFramework.Controls.MetroButton();
            this.metroPanel1 = new MetroFramework.Controls.MetroPanel();
            this.SoftwareLevelBtn = new MetroFramework.Controls.MetroButton();
            this.aboutBtn = new MetroFramework.Controls.MetroButton();
            this.mPanelAdaptor = new MetroFramework.Controls.MetroPanel();
            this.disconnectBtn = new MetroFramework.Controls.MetroButton();
            this.connectBtn = new MetroFramework.Controls.MetroButton();
            this.portsBox = new MetroFramework.Controls.MetroComboBox();
            this.mTextBoxSettingsAdaptor = new MetroFramework.Controls.MetroTextBox();
            this.mLabelComPort = new MetroFramework.Controls.MetroLabel();
            this.mPanelUnlock = new MetroFramework.Controls.MetroPanel();
            this.saveUnlockBtn = new MetroFramework.Controls.MetroButton();
            this.mTextBoxSettingsNewCode = new MetroFramework.Controls.MetroTextBox();
            this.mLabelNewCode = new MetroFramework.Controls.MetroLabel();
            this.mTextBoxSettingsUnlock = new MetroFramework.Controls.MetroTextBox();
            this.mCheckBoxSettingsDfltCode = new MetroFramework.Controls.MetroCheckBox();
            this.mPanelDdf = new MetroFramework.Controls.MetroPanel();
            this.mBtnUpdateAllDdf = new MetroFramework.Controls.MetroButton();
            this.updateDDFBtn = new MetroFramework.Controls.MetroButton();
            this.mLabelDdf = new MetroFramework.Controls.MetroLabel();
            this.mComboBoxDdf = new MetroFramework.Controls.MetroComboBox();
            this.mTextBoxDdf = new MetroFramework.Controls.MetroTextBox();
            this.mPanelLog = new MetroFramework.Controls.MetroPanel();
            this.clearLogBtn = new MetroFramework.Controls.MetroButton();
            this.mBtnExportLog = new MetroFramework.Controls.MetroButton();
            this.mComboBoxLogLevel = new MetroFramework.Controls.MetroComboBox();
            this.mLabelLogLevel = new MetroFramework.Controls.MetroLabel();
            this.mTextBoxLog = new MetroFramework.Controls.MetroTextBox();
            this.mPanelAbout = new MetroFramework.Controls.MetroPanel();
            this.metroTextBox1 = new MetroFramework.Controls.MetroTextBox();
            this.mPanelSoftwareLevel = new MetroFramework.Controls.MetroPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.mBox2 = new MetroFramework.Controls.MetroTextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.metroPanel1.SuspendLayout();
            this.mPanelAdaptor.SuspendLayout();
            this.mPanelUnlock.SuspendLayout();
            this.mPanelDdf.SuspendLayout();
            this.mPanelLog.SuspendLayout();
            this.mPanelAbout.SuspendLayout();
            this.mPanelSoftwareLevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // metroButtonEnOceanSettings
            // 
            this.metroButtonEnOceanSettings.BackColor = System.Drawing.Color.White;
            this.metroButtonEnOceanSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("metroButtonEnOceanSettings.BackgroundImage")));
            this.metroButtonEnOceanSettings.Cursor = System.Windows.Forms.Cursors.Default;
            this.metroButtonEnOceanSettings.Enabled = false;
            this.metroButtonEnOceanSettings.Location = new System.Drawing.Point(0, 0);
            this.metroButtonEnOceanSettings.Name = "metroButtonEnOceanSettings";
            this.metroButtonEnOceanSettings.Size = new System.Drawing.Size(166, 23);
            this.metroButtonEnOceanSettings.TabIndex = 2;
            this.metroButtonEnOceanSettings.Text = "EnOcean Settings";
            this.metroButtonEnOceanSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.metroButtonEnOceanSettings.UseSelectable = true;
            // 
            // logBtn
            // 
            this.logBtn.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.logBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.logBtn.Location = new System.Drawing.Point(0, 110);
            this.logBtn.Name = "logBtn";
            this.logBtn.Size = new System.Drawing.Size(166, 23);
            this.logBtn.TabIndex = 10;
            this.logBtn.TabStop = false;
            this.logBtn.Text = "      Log Settings";
            this.logBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.logBtn.UseCustomBackColor = true;
            this.logBtn.UseCustomForeColor = true;
            this.logBtn.UseSelectable = true;
            this.logBtn.Click += new System.EventHandler(this.LogBtn_Click);
            // 
            // metroButton8
            // 
            this.metroButton8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("metroButton8.BackgroundImage")));
            this.metroButton8.Enabled = false;
            this.metroButton8.Location = new System.Drawing.Point(0, 88);
            this.metroButton8.Name = "metroButton8";
            this.metroButton8.Size = new System.Drawing.Size(166, 23);
            this.metroButton8.TabIndex = 9;
            this.metroButton8.Text = "General Settings";
            this.metroButton8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.metroButton8.UseSelectable = true;
            // 
            // dDFBtn
            // 
            this.dDFBtn.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.dDFBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dDFBtn.Location = new System.Drawing.Point(0, 66);
            this.dDFBtn.Name = "dDFBtn";
            this.dDFBtn.Size = new System.Drawing.Size(166, 23);
            this.dDFBtn.TabIndex = 10;
            this.dDFBtn.TabStop = false;
            this.dDFBtn.Text = "      Device Description Files";
            this.dDFBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dDFBtn.UseCustomBackColor = true;
            this.dDFBtn.UseCustomForeColor = true;
            this.dDFBtn.UseSelectable = true;
            this.dDFBtn.Click += new System.EventHandler(this.DDFBtn_Click);
            // 
            // unlockBtn
            // 
            this.unlockBtn.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.unlockBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.unlockBtn.Location = new System.Drawing.Point(0, 44);
            this.unlockBtn.Name = "unlockBtn";
            this.unlockBtn.Size = new System.Drawing.Size(166, 23);
            this.unlockBtn.TabIndex = 10;
            this.unlockBtn.TabStop = false;
            this.unlockBtn.Text = "      Unlock Codes";
            this.unlockBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.unlockBtn.UseCustomBackColor = true;
            this.unlockBtn.UseCustomForeColor = true;
            this.unlockBtn.UseSelectable = true;
            this.unlockBtn.Click += new System.EventHandler(this.UnlockBtn_Click);
            // 
            // adaptorBtn
            // 
            this.adaptorBtn.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.adaptorBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.adaptorBtn.DisplayFocus = true;
            this.adaptorBtn.Location = new System.Drawing.Point(0, 22);
            this.adaptorBtn.Name = "adaptorBtn";
            this.adaptorBtn.Size = new System.Drawing.Size(166, 23);
            this.adaptorBtn.TabIndex = 10;
            this.adaptorBtn.TabStop = false;
            this.adaptorBtn.Text = "      Protocol Adaptor";
            this.adaptorBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.adaptorBtn.UseCustomBackColor = true;
            this.adaptorBtn.UseCustomForeColor = true;
            this.adaptorBtn.UseSelectable = true;
            this.adaptorBtn.Click += new System.EventHandler(this.AdaptorBtn_Click);
            // 
            // metroPanel1
            // 
            this.metroPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metroPanel1.Controls.Add(this.SoftwareLevelBtn);
            this.metroPanel1.Controls.Add(this.aboutBtn);
            this.metroPanel1.Controls.Add(this.adaptorBtn);
            this.metroPanel1.Controls.Add(this.unlockBtn);
            this.metroPanel1.Controls.Add(this.dDFBtn);
            this.metroPanel1.Controls.Add(this.metroButton8);
            this.metroPanel1.Controls.Add(this.logBtn);
            this.metroPanel1.Controls.Add(this.metroButtonEnOceanSettings);
            this.metroPanel1.HorizontalScrollbarBarColor = true;
            this.metroPanel1.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel1.HorizontalScrollbarSize = 10;
            this.metroPanel1.Location = new System.Drawing.Point(23, 63);
            this.metroPanel1.Name = "metroPanel1";
            this.metroPanel1.Size = new System.Drawing.Size(166, 300);
            this.metroPanel1.TabIndex = 0;
            this.metroPanel1.VerticalScrollbarBarColor = true;
            this.metroPanel1.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel1.VerticalScrollbarSize = 10;
            // 
            // SoftwareLevelBtn
            // 
            this.SoftwareLevelBtn.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.SoftwareLevelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SoftwareLevelBtn.Location = new System.Drawing.Point(-1, 153);
            this.SoftwareLevelBtn.Name = "SoftwareLevelBtn";
            this.SoftwareLevelBtn.Size = new System.Drawing.Size(166, 23);
            this.SoftwareLevelBtn.TabIndex = 12;
            this.SoftwareLevelBtn.TabStop = false;
            this.SoftwareLevelBtn.Text = "      Software Level";
            this.SoftwareLevelBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SoftwareLevelBtn.UseCustomBackColor = true;
            this.SoftwareLevelBtn.UseCustomForeColor = true;
            this.SoftwareLevelBtn.UseSelectable = true;
            this.SoftwareLevelBtn.Click += new System.EventHandler(this.SoftwareLevelBtn_Click);
            // 
            // aboutBtn
            // 
            this.aboutBtn.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.aboutBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.aboutBtn.Location = new System.Drawing.Point(-1, 131);
            this.aboutBtn.Name = "aboutBtn";
            this.aboutBtn.Size = new System.Drawing.Size(166, 23);
            this.aboutBtn.TabIndex = 11;
            this.aboutBtn.TabStop = false;
            this.aboutBtn.Text = "      About";
            this.aboutBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.aboutBtn.UseCustomBackColor = true;
            this.aboutBtn.UseCustomForeColor = true;
            this.aboutBtn.UseSelectable = true;
            this.aboutBtn.Click += new System.EventHandler(this.AboutBtn_Click);
            // 
            // mPanelAdaptor
            // 
            this.mPanelAdaptor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelAdaptor.Controls.Add(this.disconnectBtn);
            this.mPanelAdaptor.Controls.Add(this.connectBtn);
            this.mPanelAdaptor.Controls.Add(this.portsBox);
            this.mPanelAdaptor.Controls.Add(this.mTextBoxSettingsAdaptor);
            this.mPanelAdaptor.Controls.Add(this.mLabelComPort);
            this.mPanelAdaptor.HorizontalScrollbarBarColor = true;
            this.mPanelAdaptor.HorizontalScrollbarHighlightOnWheel = false;
            this.mPanelAdaptor.HorizontalScrollbarSize = 10;
            this.mPanelAdaptor.Location = new System.Drawing.Point(196, 63);
            this.mPanelAdaptor.Name = "mPanelAdaptor";
            this.mPanelAdaptor.Size = new System.Drawing.Size(400, 300);
            this.mPanelAdaptor.Style = MetroFramework.MetroColorStyle.Blue;
            this.mPanelAdaptor.TabIndex = 1;
            this.mPanelAdaptor.Theme = MetroFramework.MetroThemeStyle.Light;
            this.mPanelAdaptor.VerticalScrollbarBarColor = true;
            this.mPanelAdaptor.VerticalScrollbarHighlightOnWheel = false;
            this.mPanelAdaptor.VerticalScrollbarSize = 10;
            // 
            // disconnectBtn
            // 
            this.disconnectBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.disconnectBtn.Location = new System.Drawing.Point(256, 121);
            this.disconnectBtn.Name = "disconnectBtn";
            this.disconnectBtn.Size = new System.Drawing.Size(130, 30);
            this.disconnectBtn.TabIndex = 6;
            this.disconnectBtn.TabStop = false;
            this.disconnectBtn.Text = "Disconnect";
            this.disconnectBtn.UseSelectable = true;
            this.disconnectBtn.Click += new System.EventHandler(this.DisconnectBtn_Click);
            // 
            // connectBtn
            // 
            this.connectBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.connectBtn.Location = new System.Drawing.Point(120, 121);
            this.connectBtn.Name = "connectBtn";
            this.connectBtn.Size = new System.Drawing.Size(130, 30);
            this.connectBtn.TabIndex = 5;
            this.connectBtn.Text = "Connect";
            this.connectBtn.UseSelectable = true;
            this.connectBtn.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // portsBox
            // 
            this.portsBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.portsBox.FormattingEnabled = true;
            this.portsBox.ItemHeight = 23;
            this.portsBox.Location = new System.Drawing.Point(120, 57);
            this.portsBox.Name = "portsBox";
            this.portsBox.Size = new System.Drawing.Size(266, 29);
            this.portsBox.TabIndex = 4;
            this.portsBox.UseSelectable = true;
            this.portsBox.Click += new System.EventHandler(this.PortsBox_Click);
            // 
            // mTextBoxSettingsAdaptor
            // 
            this.mTextBoxSettingsAdaptor.CustomButton.Image = null;
            this.mTextBoxSettingsAdaptor.CustomButton.Location = new System.Drawing.Point(371, 2);
            this.mTextBoxSettingsAdaptor.CustomButton.Name = "";
            this.mTextBoxSettingsAdaptor.CustomButton.Size = new System.Drawing.Size(25, 25);
            this.mTextBoxSettingsAdaptor.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.mTextBoxSettingsAdaptor.CustomButton.TabIndex = 1;
            this.mTextBoxSettingsAdaptor.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.mTextBoxSettingsAdaptor.CustomButton.UseSelectable = true;
            this.mTextBoxSettingsAdaptor.CustomButton.Visible = false;
            this.mTextBoxSettingsAdaptor.Enabled = false;
            this.mTextBoxSettingsAdaptor.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.mTextBoxSettingsAdaptor.Lines = new string[] {
        "Protocol Adaptor"};
            this.mTextBoxSettingsAdaptor.Location = new System.Drawing.Point(0, 0);
            this.mTextBoxSettingsAdaptor.MaxLength = 32767;
            this.mTextBoxSettingsAdaptor.Name = "mTextBoxSettingsAdaptor";
            this.mTextBoxSettingsAdaptor.PasswordChar = '\0';
            this.mTextBoxSettingsAdaptor.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mTextBoxSettingsAdaptor.SelectedText = "";
            this.mTextBoxSettingsAdaptor.SelectionLength = 0;
            this.mTextBoxSettingsAdaptor.SelectionStart = 0;
            this.mTextBoxSettingsAdaptor.ShortcutsEnabled = true;
            this.mTextBoxSettingsAdaptor.Size = new System.Drawing.Size(399, 30);
            this.mTextBoxSettingsAdaptor.TabIndex = 3;
            this.mTextBoxSettingsAdaptor.Text = "Protocol Adaptor";
            this.mTextBoxSettingsAdaptor.UseSelectable = true;
            this.mTextBoxSettingsAdaptor.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.mTextBoxSettingsAdaptor.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.mTextBoxSettingsAdaptor.Click += new System.EventHandler(this.mTextBoxSettingsAdaptor_Click);
            // 
            // mLabelComPort
            // 
            this.mLabelComPort.AutoSize = true;
            this.mLabelComPort.Location = new System.Drawing.Point(47, 57);
            this.mLabelComPort.Name = "mLabelComPort";
            this.mLabelComPort.Size = new System.Drawing.Size(67, 19);
            this.mLabelComPort.TabIndex = 2;
            this.mLabelComPort.Text = "Com Port";
            // 
            // mPanelUnlock
            // 
            this.mPanelUnlock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelUnlock.Controls.Add(this.saveUnlockBtn);
            this.mPanelUnlock.Controls.Add(this.mTextBoxSettingsNewCode);
            this.mPanelUnlock.Controls.Add(this.mLabelNewCode);
            this.mPanelUnlock.Controls.Add(this.mTextBoxSettingsUnlock);
            this.mPanelUnlock.Controls.Add(this.mCheckBoxSettingsDfltCode);
            this.mPanelUnlock.HorizontalScrollbarBarColor = true;
            this.mPanelUnlock.HorizontalScrollbarHighlightOnWheel = false;
            this.mPanelUnlock.HorizontalScrollbarSize = 10;
            this.mPanelUnlock.Location = new System.Drawing.Point(196, 63);
            this.mPanelUnlock.Name = "mPanelUnlock";
            this.mPanelUnlock.Size = new System.Drawing.Size(400, 300);
            this.mPanelUnlock.TabIndex = 7;
            this.mPanelUnlock.VerticalScrollbarBarColor = true;
            this.mPanelUnlock.VerticalScrollbarHighlightOnWheel = false;
            this.mPanelUnlock.VerticalScrollbarSize = 10;
            // 
            // saveUnlockBtn
            // 
            this.saveUnlockBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveUnlockBtn.Location = new System.Drawing.Point(306, 122);
            this.saveUnlockBtn.Name = "saveUnlockBtn";
            this.saveUnlockBtn.Size = new System.Drawing.Size(80, 29);
            this.saveUnlockBtn.TabIndex = 6;
            this.saveUnlockBtn.TabStop = false;
            this.saveUnlockBtn.Text = "SAVE";
            this.saveUnlockBtn.UseSelectable = true;
            this.saveUnlockBtn.Click += new System.EventHandler(this.SaveUnlockBtn_Click);
            // 
            // mTextBoxSettingsNewCode
            // 
            this.mTextBoxSettingsNewCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.mTextBoxSettingsNewCode.CustomButton.Image = null;
            this.mTextBoxSettingsNewCode.CustomButton.Location = new System.Drawing.Point(127, 1);
            this.mTextBoxSettingsNewCode.CustomButton.Name = "";
            this.mTextBoxSettingsNewCode.CustomButton.Size = new System.Drawing.Size(27, 27);
            this.mTextBoxSettingsNewCode.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.mTextBoxSettingsNewCode.CustomButton.TabIndex = 1;
            this.mTextBoxSettingsNewCode.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.mTextBoxSettingsNewCode.CustomButton.UseSelectable = true;
            this.mTextBoxSettingsNewCode.CustomButton.Visible = false;
            this.mTextBoxSettingsNewCode.Lines = new string[0];
            this.mTextBoxSettingsNewCode.Location = new System.Drawing.Point(144, 122);
            this.mTextBoxSettingsNewCode.MaxLength = 8;
            this.mTextBoxSettingsNewCode.Name = "mTextBoxSettingsNewCode";
            this.mTextBoxSettingsNewCode.PasswordChar = '\0';
            this.mTextBoxSettingsNewCode.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mTextBoxSettingsNewCode.SelectedText = "";
            this.mTextBoxSettingsNewCode.SelectionLength = 0;
            this.mTextBoxSettingsNewCode.SelectionStart = 0;
            this.mTextBoxSettingsNewCode.ShortcutsEnabled = true;
            this.mTextBoxSettingsNewCode.Size = new System.Drawing.Size(155, 29);
            this.mTextBoxSettingsNewCode.TabIndex = 5;
            this.mTextBoxSettingsNewCode.TabStop = false;
            this.mTextBoxSettingsNewCode.UseSelectable = true;
            this.mTextBoxSettingsNewCode.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.mTextBoxSettingsNewCode.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.mTextBoxSettingsNewCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MTextBoxSettingsNewCode_KeyDown);
            // 
            // mLabelNewCode
            // 
            this.mLabelNewCode.AutoSize = true;
            this.mLabelNewCode.Location = new System.Drawing.Point(24, 121);
            this.mLabelNewCode.Name = "mLabelNewCode";
            this.mLabelNewCode.Size = new System.Drawing.Size(114, 19);
            this.mLabelNewCode.TabIndex = 4;
            this.mLabelNewCode.Text = "New Unlock Code";
            // 
            // mTextBoxSettingsUnlock
            // 
            this.mTextBoxSettingsUnlock.CustomButton.Image = null;
            this.mTextBoxSettingsUnlock.CustomButton.Location = new System.Drawing.Point(371, 2);
            this.mTextBoxSettingsUnlock.CustomButton.Name = "";
            this.mTextBoxSettingsUnlock.CustomButton.Size = new System.Drawing.Size(25, 25);
            this.mTextBoxSettingsUnlock.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.mTextBoxSettingsUnlock.CustomButton.TabIndex = 1;
            this.mTextBoxSettingsUnlock.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.mTextBoxSettingsUnlock.CustomButton.UseSelectable = true;
            this.mTextBoxSettingsUnlock.CustomButton.Visible = false;
            this.mTextBoxSettingsUnlock.Enabled = false;
            this.mTextBoxSettingsUnlock.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.mTextBoxSettingsUnlock.Lines = new string[] {
        "Unlock Codes"};
            this.mTextBoxSettingsUnlock.Location = new System.Drawing.Point(0, 0);
            this.mTextBoxSettingsUnlock.MaxLength = 32767;
            this.mTextBoxSettingsUnlock.Name = "mTextBoxSettingsUnlock";
            this.mTextBoxSettingsUnlock.PasswordChar = '\0';
            this.mTextBoxSettingsUnlock.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mTextBoxSettingsUnlock.SelectedText = "";
            this.mTextBoxSettingsUnlock.SelectionLength = 0;
            this.mTextBoxSettingsUnlock.SelectionStart = 0;
            this.mTextBoxSettingsUnlock.ShortcutsEnabled = true;
            this.mTextBoxSettingsUnlock.Size = new System.Drawing.Size(399, 30);
            this.mTextBoxSettingsUnlock.TabIndex = 3;
            this.mTextBoxSettingsUnlock.Text = "Unlock Codes";
            this.mTextBoxSettingsUnlock.UseSelectable = true;
            this.mTextBoxSettingsUnlock.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.mTextBoxSettingsUnlock.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // mCheckBoxSettingsDfltCode
            // 
            this.mCheckBoxSettingsDfltCode.Appearance = System.Windows.Forms.Appearance.Button;
            this.mCheckBoxSettingsDfltCode.AutoSize = true;
            this.mCheckBoxSettingsDfltCode.Checked = true;
            this.mCheckBoxSettingsDfltCode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mCheckBoxSettingsDfltCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mCheckBoxSettingsDfltCode.FontSize = MetroFramework.MetroCheckBoxSize.Medium;
            this.mCheckBoxSettingsDfltCode.Location = new System.Drawing.Point(19, 60);
            this.mCheckBoxSettingsDfltCode.Name = "mCheckBoxSettingsDfltCode";
            this.mCheckBoxSettingsDfltCode.Size = new System.Drawing.Size(181, 19);
            this.mCheckBoxSettingsDfltCode.TabIndex = 2;
            this.mCheckBoxSettingsDfltCode.TabStop = false;
            this.mCheckBoxSettingsDfltCode.Text = "Use Dorvelio Default Code";
            this.mCheckBoxSettingsDfltCode.UseSelectable = true;
            this.mCheckBoxSettingsDfltCode.CheckedChanged += new System.EventHandler(this.MCheckBoxSettingsDfltCode_CheckedChanged);
            // 
            // mPanelDdf
            // 
            this.mPanelDdf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelDdf.Controls.Add(this.mBtnUpdateAllDdf);
            this.mPanelDdf.Controls.Add(this.updateDDFBtn);
            this.mPanelDdf.Controls.Add(this.mLabelDdf);
            this.mPanelDdf.Controls.Add(this.mComboBoxDdf);
            this.mPanelDdf.Controls.Add(this.mTextBoxDdf);
            this.mPanelDdf.HorizontalScrollbarBarColor = true;
            this.mPanelDdf.HorizontalScrollbarHighlightOnWheel = false;
            this.mPanelDdf.HorizontalScrollbarSize = 10;
            this.mPanelDdf.Location = new System.Drawing.Point(196, 63);
            this.mPanelDdf.Name = "mPanelDdf";
            this.mPanelDdf.Size = new System.Drawing.Size(400, 300);
            this.mPanelDdf.TabIndex = 7;
            this.mPanelDdf.VerticalScrollbarBarColor = true;
            this.mPanelDdf.VerticalScrollbarHighlightOnWheel = false;
            this.mPanelDdf.VerticalScrollbarSize = 10;
            // 
            // mBtnUpdateAllDdf
            // 
            this.mBtnUpdateAllDdf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mBtnUpdateAllDdf.Enabled = false;
            this.mBtnUpdateAllDdf.Location = new System.Drawing.Point(256, 121);
            this.mBtnUpdateAllDdf.Name = "mBtnUpdateAllDdf";
            this.mBtnUpdateAllDdf.Size = new System.Drawing.Size(130, 30);
            this.mBtnUpdateAllDdf.TabIndex = 10;
            this.mBtnUpdateAllDdf.Text = "Update All DDF";
            this.mBtnUpdateAllDdf.UseSelectable = true;
            this.mBtnUpdateAllDdf.Click += new System.EventHandler(this.MBtnUpdateAllDdf_Click);
            // 
            // updateDDFBtn
            // 
            this.updateDDFBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.updateDDFBtn.Enabled = false;
            this.updateDDFBtn.Location = new System.Drawing.Point(120, 121);
            this.updateDDFBtn.Name = "updateDDFBtn";
            this.updateDDFBtn.Size = new System.Drawing.Size(130, 30);
            this.updateDDFBtn.TabIndex = 9;
            this.updateDDFBtn.Text = "Update DDF";
            this.updateDDFBtn.UseSelectable = true;
            this.updateDDFBtn.Click += new System.EventHandler(this.UpdateDDFBtn_Click);
            // 
            // mLabelDdf
            // 
            this.mLabelDdf.AutoSize = true;
            this.mLabelDdf.Location = new System.Drawing.Point(19, 60);
            this.mLabelDdf.Name = "mLabelDdf";
            this.mLabelDdf.Size = new System.Drawing.Size(91, 19);
            this.mLabelDdf.TabIndex = 8;
            this.mLabelDdf.Text = "Available DDF";
            // 
            // mComboBoxDdf
            // 
            this.mComboBoxDdf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mComboBoxDdf.Enabled = false;
            this.mComboBoxDdf.FormattingEnabled = true;
            this.mComboBoxDdf.ItemHeight = 23;
            this.mComboBoxDdf.Location = new System.Drawing.Point(120, 60);
            this.mComboBoxDdf.Name = "mComboBoxDdf";
            this.mComboBoxDdf.Size = new System.Drawing.Size(266, 29);
            this.mComboBoxDdf.Sorted = true;
            this.mComboBoxDdf.TabIndex = 7;
            this.mComboBoxDdf.UseSelectable = true;
            this.mComboBoxDdf.SelectedIndexChanged += new System.EventHandler(this.MComboBoxDdf_SelectedIndexChanged);
            // 
            // mTextBoxDdf
            // 
            this.mTextBoxDdf.CustomButton.Image = null;
            this.mTextBoxDdf.CustomButton.Location = new System.Drawing.Point(371, 2);
            this.mTextBoxDdf.CustomButton.Name = "";
            this.mTextBoxDdf.CustomButton.Size = new System.Drawing.Size(25, 25);
            this.mTextBoxDdf.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.mTextBoxDdf.CustomButton.TabIndex = 1;
            this.mTextBoxDdf.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.mTextBoxDdf.CustomButton.UseSelectable = true;
            this.mTextBoxDdf.CustomButton.Visible = false;
            this.mTextBoxDdf.Enabled = false;
            this.mTextBoxDdf.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.mTextBoxDdf.Lines = new string[] {
        "Device Description Files"};
            this.mTextBoxDdf.Location = new System.Drawing.Point(0, -1);
            this.mTextBoxDdf.MaxLength = 32767;
            this.mTextBoxDdf.Name = "mTextBoxDdf";
            this.mTextBoxDdf.PasswordChar = '\0';
            this.mTextBoxDdf.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mTextBoxDdf.SelectedText = "";
            this.mTextBoxDdf.SelectionLength = 0;
            this.mTextBoxDdf.SelectionStart = 0;
            this.mTextBoxDdf.ShortcutsEnabled = true;
            this.mTextBoxDdf.Size = new System.Drawing.Size(399, 30);
            this.mTextBoxDdf.TabIndex = 6;
            this.mTextBoxDdf.Text = "Device Description Files";
            this.mTextBoxDdf.UseSelectable = true;
            this.mTextBoxDdf.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.mTextBoxDdf.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // mPanelLog
            // 
            this.mPanelLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelLog.Controls.Add(this.clearLogBtn);
            this.mPanelLog.Controls.Add(this.mBtnExportLog);
            this.mPanelLog.Controls.Add(this.mComboBoxLogLevel);
            this.mPanelLog.Controls.Add(this.mLabelLogLevel);
            this.mPanelLog.Controls.Add(this.mTextBoxLog);
            this.mPanelLog.HorizontalScrollbarBarColor = true;
            this.mPanelLog.HorizontalScrollbarHighlightOnWheel = false;
            this.mPanelLog.HorizontalScrollbarSize = 10;
            this.mPanelLog.Location = new System.Drawing.Point(196, 63);
            this.mPanelLog.Name = "mPanelLog";
            this.mPanelLog.Size = new System.Drawing.Size(400, 300);
            this.mPanelLog.TabIndex = 9;
            this.mPanelLog.VerticalScrollbarBarColor = true;
            this.mPanelLog.VerticalScrollbarHighlightOnWheel = false;
            this.mPanelLog.VerticalScrollbarSize = 10;
            // 
            // clearLogBtn
            // 
            this.clearLogBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clearLogBtn.Location = new System.Drawing.Point(256, 121);
            this.clearLogBtn.Name = "clearLogBtn";
            this.clearLogBtn.Size = new System.Drawing.Size(130, 30);
            this.clearLogBtn.TabIndex = 6;
            this.clearLogBtn.Text = "Clear Log";
            this.clearLogBtn.UseSelectable = true;
            this.clearLogBtn.Click += new System.EventHandler(this.ClearLogBtn_Click);
            // 
            // mBtnExportLog
            // 
            this.mBtnExportLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mBtnExportLog.Location = new System.Drawing.Point(120, 121);
            this.mBtnExportLog.Name = "mBtnExportLog";
            this.mBtnExportLog.Size = new System.Drawing.Size(130, 30);
            this.mBtnExportLog.TabIndex = 5;
            this.mBtnExportLog.Text = "Export Log";
            this.mBtnExportLog.UseSelectable = true;
            this.mBtnExportLog.Click += new System.EventHandler(this.MBtnExportLog_Click);
            // 
            // mComboBoxLogLevel
            // 
            this.mComboBoxLogLevel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mComboBoxLogLevel.FormattingEnabled = true;
            this.mComboBoxLogLevel.ItemHeight = 23;
            this.mComboBoxLogLevel.Items.AddRange(new object[] {
            "Light",
            "Full",
            "Off"});
            this.mComboBoxLogLevel.Location = new System.Drawing.Point(120, 60);
            this.mComboBoxLogLevel.Name = "mComboBoxLogLevel";
            this.mComboBoxLogLevel.Size = new System.Drawing.Size(266, 29);
            this.mComboBoxLogLevel.TabIndex = 4;
            this.mComboBoxLogLevel.UseSelectable = true;
            this.mComboBoxLogLevel.SelectedIndexChanged += new System.EventHandler(this.MComboBoxLogLevel_SelectedIndexChanged);
            // 
            // mLabelLogLevel
            // 
            this.mLabelLogLevel.AutoSize = true;
            this.mLabelLogLevel.Location = new System.Drawing.Point(24, 60);
            this.mLabelLogLevel.Name = "mLabelLogLevel";
            this.mLabelLogLevel.Size = new System.Drawing.Size(90, 19);
            this.mLabelLogLevel.TabIndex = 3;
            this.mLabelLogLevel.Text = "Logging Level";
            // 
            // mTextBoxLog
            // 
            this.mTextBoxLog.CustomButton.Image = null;
            this.mTextBoxLog.CustomButton.Location = new System.Drawing.Point(371, 2);
            this.mTextBoxLog.CustomButton.Name = "";
            this.mTextBoxLog.CustomButton.Size = new System.Drawing.Size(25, 25);
            this.mTextBoxLog.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.mTextBoxLog.CustomButton.TabIndex = 1;
            this.mTextBoxLog.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.mTextBoxLog.CustomButton.UseSelectable = true;
            this.mTextBoxLog.CustomButton.Visible = false;
            this.mTextBoxLog.Enabled = false;
            this.mTextBoxLog.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.mTextBoxLog.Lines = new string[] {
        "Log Settings"};
            this.mTextBoxLog.Location = new System.Drawing.Point(0, 0);
            this.mTextBoxLog.MaxLength = 32767;
            this.mTextBoxLog.Name = "mTextBoxLog";
            this.mTextBoxLog.PasswordChar = '\0';
            this.mTextBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mTextBoxLog.SelectedText = "";
            this.mTextBoxLog.SelectionLength = 0;
            this.mTextBoxLog.SelectionStart = 0;
            this.mTextBoxLog.ShortcutsEnabled = true;
            this.mTextBoxLog.Size = new System.Drawing.Size(399, 30);
            this.mTextBoxLog.TabIndex = 2;
            this.mTextBoxLog.Text = "Log Settings";
            this.mTextBoxLog.UseSelectable = true;
            this.mTextBoxLog.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.mTextBoxLog.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // mPanelAbout
            // 
            this.mPanelAbout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelAbout.Controls.Add(this.textBox1);
            this.mPanelAbout.Controls.Add(this.metroTextBox1);
            this.mPanelAbout.HorizontalScrollbarBarColor = true;
            this.mPanelAbout.HorizontalScrollbarHighlightOnWheel = false;
            this.mPanelAbout.HorizontalScrollbarSize = 10;
            this.mPanelAbout.Location = new System.Drawing.Point(196, 63);
            this.mPanelAbout.Name = "mPanelAbout";
            this.mPanelAbout.Size = new System.Drawing.Size(400, 300);
            this.mPanelAbout.TabIndex = 10;
            this.mPanelAbout.VerticalScrollbarBarColor = true;
            this.mPanelAbout.VerticalScrollbarHighlightOnWheel = false;
            this.mPanelAbout.VerticalScrollbarSize = 10;
            // 
            // metroTextBox1
            // 
            this.metroTextBox1.CustomButton.Image = null;
            this.metroTextBox1.CustomButton.Location = new System.Drawing.Point(371, 2);
            this.metroTextBox1.CustomButton.Name = "";
            this.metroTextBox1.CustomButton.Size = new System.Drawing.Size(25, 25);
            this.metroTextBox1.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTextBox1.CustomButton.TabIndex = 1;
            this.metroTextBox1.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.metroTextBox1.CustomButton.UseSelectable = true;
            this.metroTextBox1.CustomButton.Visible = false;
            this.metroTextBox1.Enabled = false;
            this.metroTextBox1.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.metroTextBox1.Lines = new string[] {
        "About"};
            this.metroTextBox1.Location = new System.Drawing.Point(0, 0);
            this.metroTextBox1.MaxLength = 32767;
            this.metroTextBox1.Name = "metroTextBox1";
            this.metroTextBox1.PasswordChar = '\0';
            this.metroTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox1.SelectedText = "";
            this.metroTextBox1.SelectionLength = 0;
            this.metroTextBox1.SelectionStart = 0;
            this.metroTextBox1.ShortcutsEnabled = true;
            this.metroTextBox1.Size = new System.Drawing.Size(399, 30);
            this.metroTextBox1.TabIndex = 2;
            this.metroTextBox1.Text = "About";
            this.metroTextBox1.UseSelectable = true;
            this.metroTextBox1.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.metroTextBox1.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.metroTextBox1.Click += new System.EventHandler(this.metroTextBox1_Click);
            // 
            // mPanelSoftwareLevel
            // 
            this.mPanelSoftwareLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelSoftwareLevel.Controls.Add(this.label1);
            this.mPanelSoftwareLevel.Controls.Add(this.mBox2);
            this.mPanelSoftwareLevel.HorizontalScrollbarBarColor = true;
            this.mPanelSoftwareLevel.HorizontalScrollbarHighlightOnWheel = false;
            this.mPanelSoftwareLevel.HorizontalScrollbarSize = 10;
            this.mPanelSoftwareLevel.Location = new System.Drawing.Point(196, 63);
            this.mPanelSoftwareLevel.Name = "mPanelSoftwareLevel";
            this.mPanelSoftwareLevel.Size = new System.Drawing.Size(400, 300);
            this.mPanelSoftwareLevel.TabIndex = 11;
            this.mPanelSoftwareLevel.VerticalScrollbarBarColor = true;
            this.mPanelSoftwareLevel.VerticalScrollbarHighlightOnWheel = false;
            this.mPanelSoftwareLevel.VerticalScrollbarSize = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(11, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "0.0.0.17";
            // 
            // mBox2
            // 
            this.mBox2.CustomButton.Image = null;
            this.mBox2.CustomButton.Location = new System.Drawing.Point(371, 2);
            this.mBox2.CustomButton.Name = "";
            this.mBox2.CustomButton.Size = new System.Drawing.Size(25, 25);
            this.mBox2.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.mBox2.CustomButton.TabIndex = 1;
            this.mBox2.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.mBox2.CustomButton.UseSelectable = true;
            this.mBox2.CustomButton.Visible = false;
            this.mBox2.Enabled = false;
            this.mBox2.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.mBox2.Lines = new string[] {
        "Software Level"};
            this.mBox2.Location = new System.Drawing.Point(0, 0);
            this.mBox2.MaxLength = 32767;
            this.mBox2.Name = "mBox2";
            this.mBox2.PasswordChar = '\0';
            this.mBox2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mBox2.SelectedText = "";
            this.mBox2.SelectionLength = 0;
            this.mBox2.SelectionStart = 0;
            this.mBox2.ShortcutsEnabled = true;
            this.mBox2.Size = new System.Drawing.Size(399, 30);
            this.mBox2.TabIndex = 2;
            this.mBox2.Text = "Software Level";
            this.mBox2.UseSelectable = true;
            this.mBox2.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.mBox2.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBox1.Location = new System.Drawing.Point(0, 44);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(398, 254);
            this.textBox1.TabIndex = 4;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // Setting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(619, 388);
            this.Controls.Add(this.mPanelSoftwareLevel);
            this.Controls.Add(this.mPanelAbout);
            this.Controls.Add(this.mPanelLog);
            this.Controls.Add(this.mPanelDdf);
            this.Controls.Add(this.mPanelUnlock);
            this.Controls.Add(this.mPanelAdaptor);
            this.Controls.Add(this.metroPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Setting";
            this.Resizable = false;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Settings_FormClosing);
            this.Load += new System.EventHandler(this.Settings_Load);
            this.MouseEnter += new System.EventHandler(this.Setting_MouseEnter);
            this.MouseHover += new System.EventHandler(this.Setting_MouseHover);
            this.metroPanel1.ResumeLayout(false);
            this.mPanelAdaptor.ResumeLayout(false);
            this.mPanelAdaptor.PerformLayout();
            this.mPanelUnlock.ResumeLayout(false);
            this.mPanelUnlock.PerformLayout();
            this.mPanelDdf.ResumeLayout(false);
            this.mPanelDdf.PerformLayout();
            this.mPanelLog.ResumeLayout(false);
            this.mPanelLog.PerformLayout();
            this.mPanelAbout.ResumeLayout(false);
            this.mPanelAbout.PerformLayout();
            this.mPanelSoftwareLevel.ResumeLayout(false);
            this.mPanelSoftwareLevel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private MetroFramework.Controls.MetroButton metroButtonEnOceanSettings;
        private MetroFramework.Controls.MetroButton logBtn;
        private MetroFramework.Controls.MetroButton metroButton8;
        private MetroFramework.Controls.MetroButton dDFBtn;
        private MetroFramework.Controls.MetroButton unlockBtn;
        private MetroFramework.Controls.MetroButton adaptorBtn;
        private MetroFramework.Controls.MetroPanel metroPanel1;
        private MetroFramework.Controls.MetroPanel mPanelAdaptor;
        private MetroFramework.Controls.MetroButton disconnectBtn;
        private MetroFramework.Controls.MetroButton connectBtn;
        private MetroFramework.Controls.MetroComboBox portsBox;
        private MetroFramework.Controls.MetroTextBox mTextBoxSettingsAdaptor;
        private MetroFramework.Controls.MetroLabel mLabelComPort;
        private MetroFramework.Controls.MetroPanel mPanelUnlock;
        private MetroFramework.Controls.MetroTextBox mTextBoxSettingsNewCode;
        private MetroFramework.Controls.MetroLabel mLabelNewCode;
        private MetroFramework.Controls.MetroTextBox mTextBoxSettingsUnlock;
        private MetroFramework.Controls.MetroCheckBox mCheckBoxSettingsDfltCode;
        private MetroFramework.Controls.MetroPanel mPanelDdf;
        private MetroFramework.Controls.MetroButton mBtnUpdateAllDdf;
        private MetroFramework.Controls.MetroButton updateDDFBtn;
        private MetroFramework.Controls.MetroLabel mLabelDdf;
        private MetroFramework.Controls.MetroComboBox mComboBoxDdf;
        private MetroFramework.Controls.MetroTextBox mTextBoxDdf;
        private MetroFramework.Controls.MetroPanel mPanelLog;
        private MetroFramework.Controls.MetroComboBox mComboBoxLogLevel;
        private MetroFramework.Controls.MetroLabel mLabelLogLevel;
        private MetroFramework.Controls.MetroTextBox mTextBoxLog;
        private MetroFramework.Controls.MetroButton clearLogBtn;
        private MetroFramework.Controls.MetroButton mBtnExportLog;
        private MetroFramework.Controls.MetroButton saveUnlockBtn;
        private MetroFramework.Controls.MetroPanel mPanelAbout;
        private MetroFramework.Controls.MetroTextBox metroTextBox1;
        private MetroFramework.Controls.MetroButton aboutBtn;
        private MetroFramework.Controls.MetroButton SoftwareLevelBtn;
        private MetroFramework.Controls.MetroPanel mPanelSoftwareLevel;
        private MetroFramework.Controls.MetroTextBox mBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
    }
}
