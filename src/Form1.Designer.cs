using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;
using System.Collections.Generic;
using MetroFramework.Controls;
using System.ComponentModel;

namespace ProComm
{
    public partial class Form1 : MetroForm
    {
        /// <summary>
        /// Layout stays suspended until every control is set; resources supply positions and text.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.protocolBox = new MetroFramework.Controls.MetroComboBox();
            this.deviceTypeBox = new MetroFramework.Controls.MetroComboBox();
            this.addDeviceBox = new MetroFramework.Controls.MetroComboBox();
            this.toolsBox = new MetroFramework.Controls.MetroComboBox();
            this.clearBtn = new MetroFramework.Controls.MetroButton();
            this.metroGrid1 = new MetroFramework.Controls.MetroGrid();
            this.DeviceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DBm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Security = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SubTel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RORG = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Repeated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionBtn = new MetroFramework.Controls.MetroButton();
            this.setDeviceBtn = new MetroFramework.Controls.MetroButton();
            this.refreshBtn = new MetroFramework.Controls.MetroButton();
            this.importExportBtn = new MetroFramework.Controls.MetroButton();
            this.metroPanelParameters = new MetroFramework.Controls.MetroPanel();
            this.mPanelOutbound = new System.Windows.Forms.Panel();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.selectAllCheck = new MetroFramework.Controls.MetroCheckBox();
            this.metroLabel7 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel6 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.progressBarInbound = new MetroFramework.Controls.MetroProgressBar();
            this.progressBarParameter = new MetroFramework.Controls.MetroProgressBar();
            this.mPanelRemoteLearn = new System.Windows.Forms.Panel();
            this.receiveRemoteLearnBtn = new MetroFramework.Controls.MetroButton();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.mPanelInbound = new System.Windows.Forms.Panel();
            this.selectAll = new MetroFramework.Controls.MetroCheckBox();
            this.metroLabel11 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel12 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel13 = new MetroFramework.Controls.MetroLabel();
            this.deviceParameter_Label = new MetroFramework.Controls.MetroLabel();
            this.remoteLearnBtn = new System.Windows.Forms.Button();
            this.outboundBtn = new System.Windows.Forms.Button();
            this.mPanelDeviceConfiguration = new System.Windows.Forms.Panel();
            this.inboundBtn = new System.Windows.Forms.Button();
            this.deviceConfigurationBtn = new System.Windows.Forms.Button();
            this.metroPanel1 = new MetroFramework.Controls.MetroPanel();
            this.deviceList_Label = new MetroFramework.Controls.MetroLabel();
            this.findDeviceBtn = new MetroFramework.Controls.MetroButton();
            this.metroPanel2 = new MetroFramework.Controls.MetroPanel();
            this.statusArea_Label = new MetroFramework.Controls.MetroLabel();
            this.metroPanel3 = new MetroFramework.Controls.MetroPanel();
            this.bottomBarLabel = new MetroFramework.Controls.MetroLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.notifyUserLabel = new MetroFramework.Controls.MetroLabel();
            this.addByLearnTimer = new System.Windows.Forms.Timer(this.components);
            this.metroPanel4 = new MetroFramework.Controls.MetroPanel();
            this.timeLabel = new System.Windows.Forms.Label();
            this.cancelTimer = new MetroFramework.Controls.MetroButton();
            this.deviceInfoLabel = new MetroFramework.Controls.MetroLabel();
            this.remoteLearn_timer = new System.Windows.Forms.Timer(this.components);
            this.settingsBtn = new MetroFramework.Controls.MetroButton();
            this.waitingSignalTimer = new System.Windows.Forms.Timer(this.components);
            this.findTimer = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.metroGrid1)).BeginInit();
            this.metroPanelParameters.SuspendLayout();
            this.mPanelOutbound.SuspendLayout();
            this.mPanelRemoteLearn.SuspendLayout();
            this.mPanelInbound.SuspendLayout();
            this.metroPanel1.SuspendLayout();
            this.metroPanel2.SuspendLayout();
            this.metroPanel3.SuspendLayout();
            this.metroPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // protocolBox
            // 
            this.protocolBox.BackColor = System.Drawing.Color.Gainsboro;
            this.protocolBox.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.protocolBox, "protocolBox");
            this.protocolBox.FontSize = MetroFramework.MetroComboBoxSize.Small;
            this.protocolBox.ForeColor = System.Drawing.SystemColors.Window;
            this.protocolBox.FormattingEnabled = true;
            this.protocolBox.Items.AddRange(new object[] {
            resources.GetString("protocolBox.Items")});
            this.protocolBox.Name = "protocolBox";
            this.protocolBox.PromptText = "PROTOCOL";
            this.toolTip1.SetToolTip(this.protocolBox, resources.GetString("protocolBox.ToolTip"));
            this.protocolBox.UseCustomBackColor = true;
            this.protocolBox.UseCustomForeColor = true;
            this.protocolBox.UseSelectable = true;
            this.protocolBox.UseStyleColors = true;
            this.protocolBox.SelectedIndexChanged += new System.EventHandler(this.ProtocolBox_SelectedIndexChanged);
            // 
            // deviceTypeBox
            // 
            this.deviceTypeBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.deviceTypeBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.deviceTypeBox.DisplayMember = "0";
            this.deviceTypeBox.FontSize = MetroFramework.MetroComboBoxSize.Small;
            this.deviceTypeBox.FormattingEnabled = true;
            resources.ApplyResources(this.deviceTypeBox, "deviceTypeBox");
            this.deviceTypeBox.Name = "deviceTypeBox";
            this.deviceTypeBox.PromptText = "DEVICE TYPE";
            this.toolTip1.SetToolTip(this.deviceTypeBox, resources.GetString("deviceTypeBox.ToolTip"));
            this.deviceTypeBox.UseCustomBackColor = true;
            this.deviceTypeBox.UseCustomForeColor = true;
            this.deviceTypeBox.UseSelectable = true;
            this.deviceTypeBox.ValueMember = "0";
            this.deviceTypeBox.SelectedIndexChanged += new System.EventHandler(this.DeviceTypeBox_SelectedIndexChanged);
            // 
            // addDeviceBox
            // 
            this.addDeviceBox.BackColor = System.Drawing.Color.Gainsboro;
            this.addDeviceBox.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.addDeviceBox, "addDeviceBox");
            this.addDeviceBox.FontSize = MetroFramework.MetroComboBoxSize.Small;
            this.addDeviceBox.FormattingEnabled = true;
            this.addDeviceBox.Name = "addDeviceBox";
            this.addDeviceBox.PromptText = "ADD DEVICES";
            this.toolTip1.SetToolTip(this.addDeviceBox, resources.GetString("addDeviceBox.ToolTip"));
            this.addDeviceBox.UseCustomBackColor = true;
            this.addDeviceBox.UseCustomForeColor = true;
            this.addDeviceBox.UseSelectable = true;
            this.addDeviceBox.SelectedIndexChanged += new System.EventHandler(this.AddDeviceBox_SelectedIndexChanged);
            this.addDeviceBox.EnabledChanged += new System.EventHandler(this.ComboBox_EnabledChanged);
            // 
            // toolsBox
            // 
            this.toolsBox.BackColor = System.Drawing.Color.Gainsboro;
            this.toolsBox.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.toolsBox, "toolsBox");
            this.toolsBox.FontSize = MetroFramework.MetroComboBoxSize.Small;
            this.toolsBox.FormattingEnabled = true;
            this.toolsBox.Items.AddRange(new object[] {
            resources.GetString("toolsBox.Items")});
            this.toolsBox.Name = "toolsBox";
            this.toolsBox.PromptText = "TOOLS";
            this.toolsBox.UseCustomBackColor = true;
            this.toolsBox.UseCustomForeColor = true;
            this.toolsBox.UseSelectable = true;
            this.toolsBox.SelectedIndexChanged += new System.EventHandler(this.ToolsBox_SelectedIndexChanged);
            this.toolsBox.EnabledChanged += new System.EventHandler(this.ComboBox_EnabledChanged);
            // 
            // clearBtn
            // 
            this.clearBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.clearBtn, "clearBtn");
            this.clearBtn.Name = "clearBtn";
            this.toolTip1.SetToolTip(this.clearBtn, resources.GetString("clearBtn.ToolTip"));
            this.clearBtn.UseSelectable = true;
            this.clearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
            // 
            // metroGrid1
            // 
            this.metroGrid1.AllowUserToAddRows = false;
            this.metroGrid1.AllowUserToDeleteRows = false;
            this.metroGrid1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.metroGrid1, "metroGrid1");
            this.metroGrid1.BackgroundColor = System.Drawing.Color.White;
            this.metroGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.metroGrid1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.metroGrid1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(49)))), ((int)(((byte)(77)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(116)))), ((int)(((byte)(185)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.metroGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.metroGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.metroGrid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeviceID,
            this.DateTime,
            this.DBm,
            this.Security,
            this.SubTel,
            this.RORG,
            this.Status,
            this.Repeated});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(136)))), ((int)(((byte)(136)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(116)))), ((int)(((byte)(185)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.metroGrid1.DefaultCellStyle = dataGridViewCellStyle2;
            this.metroGrid1.EnableHeadersVisualStyles = false;
            this.metroGrid1.GridColor = System.Drawing.Color.Black;
            this.metroGrid1.Name = "metroGrid1";
            this.metroGrid1.ReadOnly = true;
            this.metroGrid1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.metroGrid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.metroGrid1.RowHeadersVisible = false;
            this.metroGrid1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.metroGrid1.RowTemplate.Height = 25;
            this.metroGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.metroGrid1.ShowCellErrors = false;
            this.metroGrid1.ShowCellToolTips = false;
            this.metroGrid1.ShowEditingIcon = false;
            this.metroGrid1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.MetroGrid1_CellValueChanged);
            this.metroGrid1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.MetroGrid1_RowsAdded);
            this.metroGrid1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.MetroGrid1_RowsRemoved);
            this.metroGrid1.SelectionChanged += new System.EventHandler(this.MetroGrid1_SelectionChanged);
            // 
            // DeviceID
            // 
            resources.ApplyResources(this.DeviceID, "DeviceID");
            this.DeviceID.Name = "DeviceID";
            this.DeviceID.ReadOnly = true;
            // 
            // DateTime
            // 
            dataGridViewCellStyle4.Format = "G";
            dataGridViewCellStyle4.NullValue = null;
            this.DateTime.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.DateTime, "DateTime");
            this.DateTime.Name = "DateTime";
            this.DateTime.ReadOnly = true;
            // 
            // DBm
            // 
            resources.ApplyResources(this.DBm, "DBm");
            this.DBm.Name = "DBm";
            this.DBm.ReadOnly = true;
            // 
            // Security
            // 
            resources.ApplyResources(this.Security, "Security");
            this.Security.Name = "Security";
            this.Security.ReadOnly = true;
            // 
            // SubTel
            // 
            resources.ApplyResources(this.SubTel, "SubTel");
            this.SubTel.Name = "SubTel";
            this.SubTel.ReadOnly = true;
            // 
            // RORG
            // 
            resources.ApplyResources(this.RORG, "RORG");
            this.RORG.Name = "RORG";
            this.RORG.ReadOnly = true;
            // 
            // Status
            // 
            resources.ApplyResources(this.Status, "Status");
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            // 
            // Repeated
            // 
            resources.ApplyResources(this.Repeated, "Repeated");
            this.Repeated.Name = "Repeated";
            this.Repeated.ReadOnly = true;
            // 
            // actionBtn
            // 
            resources.ApplyResources(this.actionBtn, "actionBtn");
            this.actionBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.actionBtn.Name = "actionBtn";
            this.actionBtn.UseSelectable = true;
            this.actionBtn.Click += new System.EventHandler(this.ActionBtn_Click);
            // 
            // setDeviceBtn
            // 
            resources.ApplyResources(this.setDeviceBtn, "setDeviceBtn");
            this.setDeviceBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.setDeviceBtn.Name = "setDeviceBtn";
            this.setDeviceBtn.UseSelectable = true;
            this.setDeviceBtn.Click += new System.EventHandler(this.SetDeviceBtn_Click);
            // 
            // refreshBtn
            // 
            resources.ApplyResources(this.refreshBtn, "refreshBtn");
            this.refreshBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.UseSelectable = true;
            this.refreshBtn.Click += new System.EventHandler(this.RefreshBtn_Click);
            // 
            // importExportBtn
            // 
            resources.ApplyResources(this.importExportBtn, "importExportBtn");
            this.importExportBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.importExportBtn.Name = "importExportBtn";
            this.importExportBtn.UseSelectable = true;
            this.importExportBtn.Click += new System.EventHandler(this.ImportExportBtn_Click);
            // 
            // metroPanelParameters
            // 
            resources.ApplyResources(this.metroPanelParameters, "metroPanelParameters");
            this.metroPanelParameters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metroPanelParameters.Controls.Add(this.mPanelOutbound);
            this.metroPanelParameters.Controls.Add(this.progressBarInbound);
            this.metroPanelParameters.Controls.Add(this.progressBarParameter);
            this.metroPanelParameters.Controls.Add(this.mPanelRemoteLearn);
            this.metroPanelParameters.Controls.Add(this.mPanelInbound);
            this.metroPanelParameters.Controls.Add(this.deviceParameter_Label);
            this.metroPanelParameters.Controls.Add(this.remoteLearnBtn);
            this.metroPanelParameters.Controls.Add(this.outboundBtn);
            this.metroPanelParameters.Controls.Add(this.mPanelDeviceConfiguration);
            this.metroPanelParameters.Controls.Add(this.inboundBtn);
            this.metroPanelParameters.Controls.Add(this.deviceConfigurationBtn);
            this.metroPanelParameters.HorizontalScrollbarBarColor = false;
            this.metroPanelParameters.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanelParameters.HorizontalScrollbarSize = 10;
            this.metroPanelParameters.Name = "metroPanelParameters";
            this.metroPanelParameters.VerticalScrollbarBarColor = true;
            this.metroPanelParameters.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanelParameters.VerticalScrollbarSize = 10;
            // 
            // mPanelOutbound
            // 
            resources.ApplyResources(this.mPanelOutbound, "mPanelOutbound");
            this.mPanelOutbound.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.mPanelOutbound.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelOutbound.Controls.Add(this.metroLabel3);
            this.mPanelOutbound.Controls.Add(this.selectAllCheck);
            this.mPanelOutbound.Controls.Add(this.metroLabel7);
            this.mPanelOutbound.Controls.Add(this.metroLabel6);
            this.mPanelOutbound.Controls.Add(this.metroLabel2);
            this.mPanelOutbound.Name = "mPanelOutbound";
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.BackColor = System.Drawing.SystemColors.MenuBar;
            this.metroLabel3.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel3.Name = "metroLabel3";
            this.metroLabel3.UseCustomBackColor = true;
            // 
            // selectAllCheck
            // 
            resources.ApplyResources(this.selectAllCheck, "selectAllCheck");
            this.selectAllCheck.FontSize = MetroFramework.MetroCheckBoxSize.Medium;
            this.selectAllCheck.Name = "selectAllCheck";
            this.selectAllCheck.UseCustomBackColor = true;
            this.selectAllCheck.UseSelectable = true;
            this.selectAllCheck.CheckedChanged += new System.EventHandler(this.SelectAllCheck_CheckedChanged);
            // 
            // metroLabel7
            // 
            resources.ApplyResources(this.metroLabel7, "metroLabel7");
            this.metroLabel7.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel7.Name = "metroLabel7";
            this.metroLabel7.UseCustomBackColor = true;
            // 
            // metroLabel6
            // 
            resources.ApplyResources(this.metroLabel6, "metroLabel6");
            this.metroLabel6.BackColor = System.Drawing.SystemColors.MenuBar;
            this.metroLabel6.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel6.Name = "metroLabel6";
            this.metroLabel6.UseCustomBackColor = true;
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel2.Name = "metroLabel2";
            this.metroLabel2.UseCustomBackColor = true;
            // 
            // progressBarInbound
            // 
            resources.ApplyResources(this.progressBarInbound, "progressBarInbound");
            this.progressBarInbound.Name = "progressBarInbound";
            // 
            // progressBarParameter
            // 
            resources.ApplyResources(this.progressBarParameter, "progressBarParameter");
            this.progressBarParameter.Name = "progressBarParameter";
            // 
            // mPanelRemoteLearn
            // 
            resources.ApplyResources(this.mPanelRemoteLearn, "mPanelRemoteLearn");
            this.mPanelRemoteLearn.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.mPanelRemoteLearn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelRemoteLearn.Controls.Add(this.receiveRemoteLearnBtn);
            this.mPanelRemoteLearn.Controls.Add(this.metroLabel1);
            this.mPanelRemoteLearn.Name = "mPanelRemoteLearn";
            this.mPanelRemoteLearn.TabStop = true;
            // 
            // receiveRemoteLearnBtn
            // 
            this.receiveRemoteLearnBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.receiveRemoteLearnBtn, "receiveRemoteLearnBtn");
            this.receiveRemoteLearnBtn.Name = "receiveRemoteLearnBtn";
            this.receiveRemoteLearnBtn.UseSelectable = true;
            this.receiveRemoteLearnBtn.Click += new System.EventHandler(this.ReceiveRemoteLearnBtn_Click);
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.Name = "metroLabel1";
            this.metroLabel1.UseCustomBackColor = true;
            // 
            // mPanelInbound
            // 
            resources.ApplyResources(this.mPanelInbound, "mPanelInbound");
            this.mPanelInbound.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.mPanelInbound.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelInbound.Controls.Add(this.selectAll);
            this.mPanelInbound.Controls.Add(this.metroLabel11);
            this.mPanelInbound.Controls.Add(this.metroLabel12);
            this.mPanelInbound.Controls.Add(this.metroLabel13);
            this.mPanelInbound.Name = "mPanelInbound";
            // 
            // selectAll
            // 
            resources.ApplyResources(this.selectAll, "selectAll");
            this.selectAll.FontSize = MetroFramework.MetroCheckBoxSize.Medium;
            this.selectAll.Name = "selectAll";
            this.selectAll.UseCustomBackColor = true;
            this.selectAll.UseSelectable = true;
            this.selectAll.CheckedChanged += new System.EventHandler(this.SelectAllCheck_CheckedChanged);
            // 
            // metroLabel11
            // 
            resources.ApplyResources(this.metroLabel11, "metroLabel11");
            this.metroLabel11.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel11.Name = "metroLabel11";
            this.metroLabel11.UseCustomBackColor = true;
            // 
            // metroLabel12
            // 
            resources.ApplyResources(this.metroLabel12, "metroLabel12");
            this.metroLabel12.BackColor = System.Drawing.SystemColors.MenuBar;
            this.metroLabel12.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel12.Name = "metroLabel12";
            this.metroLabel12.UseCustomBackColor = true;
            // 
            // metroLabel13
            // 
            resources.ApplyResources(this.metroLabel13, "metroLabel13");
            this.metroLabel13.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel13.Name = "metroLabel13";
            this.metroLabel13.UseCustomBackColor = true;
            // 
            // deviceParameter_Label
            // 
            resources.ApplyResources(this.deviceParameter_Label, "deviceParameter_Label");
            this.deviceParameter_Label.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.deviceParameter_Label.Name = "deviceParameter_Label";
            // 
            // remoteLearnBtn
            // 
            resources.ApplyResources(this.remoteLearnBtn, "remoteLearnBtn");
            this.remoteLearnBtn.BackColor = System.Drawing.Color.WhiteSmoke;
            this.remoteLearnBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.remoteLearnBtn.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.remoteLearnBtn.Image = global::ProComm.Properties.Resources.plus;
            this.remoteLearnBtn.Name = "remoteLearnBtn";
            this.toolTip1.SetToolTip(this.remoteLearnBtn, resources.GetString("remoteLearnBtn.ToolTip"));
            this.remoteLearnBtn.UseVisualStyleBackColor = false;
            this.remoteLearnBtn.Click += new System.EventHandler(this.RemoteLearnBtn_Click);
            // 
            // outboundBtn
            // 
            resources.ApplyResources(this.outboundBtn, "outboundBtn");
            this.outboundBtn.BackColor = System.Drawing.Color.WhiteSmoke;
            this.outboundBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.outboundBtn.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.outboundBtn.Image = global::ProComm.Properties.Resources.plus;
            this.outboundBtn.Name = "outboundBtn";
            this.toolTip1.SetToolTip(this.outboundBtn, resources.GetString("outboundBtn.ToolTip"));
            this.outboundBtn.UseVisualStyleBackColor = false;
            this.outboundBtn.Click += new System.EventHandler(this.OutboundBtn_Click);
            // 
            // mPanelDeviceConfiguration
            // 
            resources.ApplyResources(this.mPanelDeviceConfiguration, "mPanelDeviceConfiguration");
            this.mPanelDeviceConfiguration.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.mPanelDeviceConfiguration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPanelDeviceConfiguration.Name = "mPanelDeviceConfiguration";
            // 
            // inboundBtn
            // 
            resources.ApplyResources(this.inboundBtn, "inboundBtn");
            this.inboundBtn.BackColor = System.Drawing.Color.WhiteSmoke;
            this.inboundBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.inboundBtn.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.inboundBtn.Image = global::ProComm.Properties.Resources.plus;
            this.inboundBtn.Name = "inboundBtn";
            this.toolTip1.SetToolTip(this.inboundBtn, resources.GetString("inboundBtn.ToolTip"));
            this.inboundBtn.UseVisualStyleBackColor = false;
            this.inboundBtn.Click += new System.EventHandler(this.InboundBtn_Click);
            // 
            // deviceConfigurationBtn
            // 
            resources.ApplyResources(this.deviceConfigurationBtn, "deviceConfigurationBtn");
            this.deviceConfigurationBtn.BackColor = System.Drawing.Color.WhiteSmoke;
            this.deviceConfigurationBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.deviceConfigurationBtn.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.deviceConfigurationBtn.Image = global::ProComm.Properties.Resources.plus;
            this.deviceConfigurationBtn.Name = "deviceConfigurationBtn";
            this.toolTip1.SetToolTip(this.deviceConfigurationBtn, resources.GetString("deviceConfigurationBtn.ToolTip"));
            this.deviceConfigurationBtn.UseVisualStyleBackColor = false;
            this.deviceConfigurationBtn.Click += new System.EventHandler(this.DeviceConfigurationBtn_Click);
            // 
            // metroPanel1
            // 
            resources.ApplyResources(this.metroPanel1, "metroPanel1");
            this.metroPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metroPanel1.Controls.Add(this.deviceList_Label);
            this.metroPanel1.Controls.Add(this.metroGrid1);
            this.metroPanel1.HorizontalScrollbarBarColor = false;
            this.metroPanel1.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel1.HorizontalScrollbarSize = 10;
            this.metroPanel1.Name = "metroPanel1";
            this.metroPanel1.VerticalScrollbarBarColor = true;
            this.metroPanel1.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel1.VerticalScrollbarSize = 10;
            // 
            // deviceList_Label
            // 
            resources.ApplyResources(this.deviceList_Label, "deviceList_Label");
            this.deviceList_Label.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.deviceList_Label.Name = "deviceList_Label";
            // 
            // findDeviceBtn
            // 
            this.findDeviceBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.findDeviceBtn, "findDeviceBtn");
            this.findDeviceBtn.Name = "findDeviceBtn";
            this.toolTip1.SetToolTip(this.findDeviceBtn, resources.GetString("findDeviceBtn.ToolTip"));
            this.findDeviceBtn.UseSelectable = true;
            this.findDeviceBtn.Click += new System.EventHandler(this.FindDeviceBtn_Click);
            // 
            // metroPanel2
            // 
            resources.ApplyResources(this.metroPanel2, "metroPanel2");
            this.metroPanel2.BackColor = System.Drawing.Color.White;
            this.metroPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metroPanel2.Controls.Add(this.statusArea_Label);
            this.metroPanel2.HorizontalScrollbarBarColor = true;
            this.metroPanel2.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel2.HorizontalScrollbarSize = 10;
            this.metroPanel2.Name = "metroPanel2";
            this.metroPanel2.UseCustomBackColor = true;
            this.metroPanel2.VerticalScrollbarBarColor = true;
            this.metroPanel2.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel2.VerticalScrollbarSize = 10;
            // 
            // statusArea_Label
            // 
            resources.ApplyResources(this.statusArea_Label, "statusArea_Label");
            this.statusArea_Label.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.statusArea_Label.Name = "statusArea_Label";
            // 
            // metroPanel3
            // 
            resources.ApplyResources(this.metroPanel3, "metroPanel3");
            this.metroPanel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metroPanel3.Controls.Add(this.bottomBarLabel);
            this.metroPanel3.HorizontalScrollbarBarColor = true;
            this.metroPanel3.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel3.HorizontalScrollbarSize = 10;
            this.metroPanel3.Name = "metroPanel3";
            this.metroPanel3.VerticalScrollbarBarColor = true;
            this.metroPanel3.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel3.VerticalScrollbarSize = 10;
            // 
            // bottomBarLabel
            // 
            resources.ApplyResources(this.bottomBarLabel, "bottomBarLabel");
            this.bottomBarLabel.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.bottomBarLabel.Name = "bottomBarLabel";
            this.bottomBarLabel.UseCustomBackColor = true;
            this.bottomBarLabel.UseCustomForeColor = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 3500;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // notifyUserLabel
            // 
            resources.ApplyResources(this.notifyUserLabel, "notifyUserLabel");
            this.notifyUserLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.notifyUserLabel.Name = "notifyUserLabel";
            this.notifyUserLabel.UseCustomForeColor = true;
            // 
            // addByLearnTimer
            // 
            this.addByLearnTimer.Interval = 1000;
            this.addByLearnTimer.Tick += new System.EventHandler(this.AddByLearnTimer_Tick);
            // 
            // metroPanel4
            // 
            this.metroPanel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metroPanel4.Controls.Add(this.timeLabel);
            this.metroPanel4.Controls.Add(this.cancelTimer);
            this.metroPanel4.Controls.Add(this.deviceInfoLabel);
            this.metroPanel4.HorizontalScrollbarBarColor = true;
            this.metroPanel4.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel4.HorizontalScrollbarSize = 10;
            resources.ApplyResources(this.metroPanel4, "metroPanel4");
            this.metroPanel4.Name = "metroPanel4";
            this.metroPanel4.TabStop = true;
            this.metroPanel4.VerticalScrollbarBarColor = true;
            this.metroPanel4.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel4.VerticalScrollbarSize = 10;
            // 
            // timeLabel
            // 
            resources.ApplyResources(this.timeLabel, "timeLabel");
            this.timeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(49)))), ((int)(((byte)(77)))));
            this.timeLabel.Name = "timeLabel";
            // 
            // cancelTimer
            // 
            this.cancelTimer.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.cancelTimer, "cancelTimer");
            this.cancelTimer.Name = "cancelTimer";
            this.cancelTimer.TabStop = false;
            this.cancelTimer.UseSelectable = true;
            this.cancelTimer.Click += new System.EventHandler(this.CancelTimer_Click);
            // 
            // deviceInfoLabel
            // 
            resources.ApplyResources(this.deviceInfoLabel, "deviceInfoLabel");
            this.deviceInfoLabel.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.deviceInfoLabel.Name = "deviceInfoLabel";
            // 
            // remoteLearn_timer
            // 
            this.remoteLearn_timer.Interval = 1000;
            this.remoteLearn_timer.Tick += new System.EventHandler(this.RemoteLearn_timer_Tick);
            // 
            // settingsBtn
            // 
            resources.ApplyResources(this.settingsBtn, "settingsBtn");
            this.settingsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.settingsBtn.Name = "settingsBtn";
            this.settingsBtn.UseSelectable = true;
            this.settingsBtn.Click += new System.EventHandler(this.SettingsBtn_Click);
            // 
            // waitingSignalTimer
            // 
            this.waitingSignalTimer.Interval = 1000;
            this.waitingSignalTimer.Tick += new System.EventHandler(this.WaitingSignalTimer_Tick);
            // 
            // findTimer
            // 
            this.findTimer.Interval = 1000;
            this.findTimer.Tick += new System.EventHandler(this.FindTimer_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ProComm.Properties.Resources.ProCommLogo;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.metroPanel4);
            this.Controls.Add(this.notifyUserLabel);
            this.Controls.Add(this.metroPanel3);
            this.Controls.Add(this.metroPanel2);
            this.Controls.Add(this.findDeviceBtn);
            this.Controls.Add(this.metroPanel1);
            this.Controls.Add(this.metroPanelParameters);
            this.Controls.Add(this.importExportBtn);
            this.Controls.Add(this.refreshBtn);
            this.Controls.Add(this.setDeviceBtn);
            this.Controls.Add(this.actionBtn);
            this.Controls.Add(this.clearBtn);
            this.Controls.Add(this.toolsBox);
            this.Controls.Add(this.addDeviceBox);
            this.Controls.Add(this.deviceTypeBox);
            this.Controls.Add(this.protocolBox);
            this.Controls.Add(this.settingsBtn);
            this.HelpButton = true;
            this.Name = "Form1";
            this.TransparencyKey = System.Drawing.Color.RoyalBlue;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.MouseEnter += new System.EventHandler(this.Form1_MouseEnter);
            this.MouseHover += new System.EventHandler(this.Form1_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.metroGrid1)).EndInit();
            this.metroPanelParameters.ResumeLayout(false);
            this.metroPanelParameters.PerformLayout();
            this.mPanelOutbound.ResumeLayout(false);
            this.mPanelOutbound.PerformLayout();
            this.mPanelRemoteLearn.ResumeLayout(false);
            this.mPanelRemoteLearn.PerformLayout();
            this.mPanelInbound.ResumeLayout(false);
            this.mPanelInbound.PerformLayout();
            this.metroPanel1.ResumeLayout(false);
            this.metroPanel1.PerformLayout();
            this.metroPanel2.ResumeLayout(false);
            this.metroPanel2.PerformLayout();
            this.metroPanel3.ResumeLayout(false);
            this.metroPanel3.PerformLayout();
            this.metroPanel4.ResumeLayout(false);
            this.metroPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
