namespace ZALNERO.Titan.Suite.UI
{
    partial class ServiceControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceControl));
            this.comboBoxProtocols = new ZALNERO.Common.UI.ComboBox();
            this.jumptoActual = new ZALNERO.Common.UI.IconButton();
            this.comboBoxHistorical = new ZALNERO.Common.UI.ComboBox();
            this.contentFrame = new ZALNERO.Common.UI.ContentFrame();
            this.listHwProtocols = new ZALNERO.Common.UI.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.button7 = new ZALNERO.Common.UI.Button();
            this.button8 = new ZALNERO.Common.UI.Button();
            this.groupBox10 = new ZALNERO.Common.UI.GroupBox();
            this.roundButtonTransferPatients = new ZALNERO.Common.UI.RoundButton();
            this.roundButtonSync = new ZALNERO.Common.UI.RoundButton();
            this.menuGroupBoxModeSelector = new ZALNERO.Common.UI.MenuGroupBox();
            this.labelQuickStart = new ZALNERO.Common.UI.Label();
            this.roundButtonQuickStart = new ZALNERO.Common.UI.RoundButton();
            this.labelSessionDownload = new ZALNERO.Common.UI.Label();
            this.labelClientUpload = new ZALNERO.Common.UI.Label();
            this.menuStripExtender1 = new ZALNERO.Common.UI.MenuStripExtender(this.components);
            this.menuToolStripMenuItemMain = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHardwareProtocols = new System.Windows.Forms.ToolStripMenuItem();
            this.setTimeOnHardwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startupScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forcedSavingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rememberWindowPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableBluetoothToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableQuickTransferToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetStandaloneDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDatabaseReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.instructionsForUseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuGroupBox3 = new ZALNERO.Common.UI.MenuGroupBox();
            this.menuGroupBoxQuickTransfer = new ZALNERO.Common.UI.MenuGroupBox();
            this.flowPanelQuickTRansfer = new ZALNERO.Common.UI.FlowPanel();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.roundButtonQuickTransfer = new ZALNERO.Common.UI.RoundButton();
            this.labelQuick = new ZALNERO.Common.UI.Label();
            this.flowPanel1 = new ZALNERO.Common.UI.FlowPanel();
            this.panelCombined = new ZALNERO.Common.UI.Panel();
            this.earSelectionButton = new ZALNERO.Common.UI.RoundButton();
            this.labelInstrumentImage = new ZALNERO.Common.UI.Panel();
            this.labelInstrument = new ZALNERO.Common.UI.Label();
            this.signalStrength1 = new ZALNERO.SuiteCommon.SuiteUi.SignalStrength();
            this.progressIndicatorTest = new ZALNERO.Common.UI.ProgressIndicator();
            ZALNERO.Common.UI.MenuGroupBox grouper1;
            ZALNERO.Common.UI.MenuGroupBox menuGroupBox1;
            
            grouper1 = new ZALNERO.Common.UI.MenuGroupBox();
            menuGroupBox1 = new ZALNERO.Common.UI.MenuGroupBox();
            grouper1.SuspendLayout();
            menuGroupBox1.SuspendLayout();
            this.menuGroupBoxModeSelector.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.menuGroupBox3.SuspendLayout();
            this.menuGroupBoxQuickTransfer.SuspendLayout();
            this.flowPanelQuickTRansfer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flowPanel1.SuspendLayout();
            this.panelCombined.SuspendLayout();
            this.labelInstrumentImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // grouper1
            // 
            grouper1.CanToggle = false;
            grouper1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            grouper1.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
            grouper1.CaptionHeight = 32;
            grouper1.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.ms;
            grouper1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            grouper1.Controls.Add(this.comboBoxProtocols);
            resources.ApplyResources(grouper1, "grouper1");
            grouper1.ForeColor = System.Drawing.Color.White;
            grouper1.HideControlsInCaption = false;
            grouper1.Name = "grouper1";
            // 
            // comboBoxProtocols
            // 
            this.comboBoxProtocols.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxProtocols.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxProtocols, "comboBoxProtocols");
            this.comboBoxProtocols.FormattingEnabled = true;
            this.comboBoxProtocols.Name = "comboBoxProtocols";
            // 
            // menuGroupBox1
            // 
            menuGroupBox1.CanToggle = false;
            menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            menuGroupBox1.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
            menuGroupBox1.CaptionHeight = 32;
            menuGroupBox1.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.ms;
            menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            menuGroupBox1.Controls.Add(this.jumptoActual);
            menuGroupBox1.Controls.Add(this.comboBoxHistorical);
            resources.ApplyResources(menuGroupBox1, "menuGroupBox1");
            menuGroupBox1.ForeColor = System.Drawing.Color.White;
            menuGroupBox1.HideControlsInCaption = false;
            menuGroupBox1.Name = "menuGroupBox1";
            // 
            // jumptoActual
            // 
            resources.ApplyResources(this.jumptoActual, "jumptoActual");
            this.jumptoActual.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.jumptoActual.ImageTransparentColor = System.Drawing.Color.Empty;
            this.jumptoActual.Name = "jumptoActual";
            this.jumptoActual.Click += new System.EventHandler(this.jumptoActual_Click);
            // 
            // comboBoxHistorical
            // 
            this.comboBoxHistorical.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxHistorical.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxHistorical, "comboBoxHistorical");
            this.comboBoxHistorical.FormattingEnabled = true;
            this.comboBoxHistorical.Name = "comboBoxHistorical";
            // 
            // contentFrame
            // 
            resources.ApplyResources(this.contentFrame, "contentFrame");
            this.contentFrame.BackColor = System.Drawing.Color.Empty;
            this.contentFrame.Name = "contentFrame";
            // 
            // listHwProtocols
            // 
            resources.ApplyResources(this.listHwProtocols, "listHwProtocols");
            this.listHwProtocols.CausesValidation = false;
            this.listHwProtocols.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.listHwProtocols.HideSelection = false;
            this.listHwProtocols.MultiSelect = false;
            this.listHwProtocols.Name = "listHwProtocols";
            this.listHwProtocols.ShowGroups = false;
            this.listHwProtocols.UseCompatibleStateImageBehavior = false;
            this.listHwProtocols.View = System.Windows.Forms.View.SmallIcon;
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // button7
            // 
            resources.ApplyResources(this.button7, "button7");
            this.button7.ImageTransparentColor = System.Drawing.Color.Empty;
            this.button7.Name = "button7";
            // 
            // button8
            // 
            resources.ApplyResources(this.button8, "button8");
            this.button8.ImageTransparentColor = System.Drawing.Color.Empty;
            this.button8.Name = "button8";
            // 
            // groupBox10
            // 
            this.groupBox10.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox10.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.MakeRoomForImage = false;
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            // 
            // roundButtonTransferPatients
            // 
            this.roundButtonTransferPatients.Checked = false;
            resources.ApplyResources(this.roundButtonTransferPatients, "roundButtonTransferPatients");
            this.roundButtonTransferPatients.ImageTransparentColor = System.Drawing.Color.Empty;
            this.roundButtonTransferPatients.Name = "roundButtonTransferPatients";
            this.roundButtonTransferPatients.UseVisualStyleBackColor = true;
            this.roundButtonTransferPatients.Click += new System.EventHandler(this.OnMainButtonsClick);
            // 
            // roundButtonSync
            // 
            this.roundButtonSync.Checked = true;
            resources.ApplyResources(this.roundButtonSync, "roundButtonSync");
            this.roundButtonSync.ImageTransparentColor = System.Drawing.Color.Empty;
            this.roundButtonSync.Name = "roundButtonSync";
            this.roundButtonSync.UseVisualStyleBackColor = true;
            this.roundButtonSync.Click += new System.EventHandler(this.OnMainButtonsClick);
            // 
            // menuGroupBoxModeSelector
            // 
            this.menuGroupBoxModeSelector.CanToggle = false;
            this.menuGroupBoxModeSelector.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBoxModeSelector.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBoxModeSelector.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.ms;
            this.menuGroupBoxModeSelector.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBoxModeSelector.Controls.Add(this.labelQuickStart);
            this.menuGroupBoxModeSelector.Controls.Add(this.roundButtonQuickStart);
            this.menuGroupBoxModeSelector.Controls.Add(this.labelSessionDownload);
            this.menuGroupBoxModeSelector.Controls.Add(this.labelClientUpload);
            this.menuGroupBoxModeSelector.Controls.Add(this.roundButtonTransferPatients);
            this.menuGroupBoxModeSelector.Controls.Add(this.roundButtonSync);
            this.menuGroupBoxModeSelector.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxModeSelector.HideControlsInCaption = false;
            resources.ApplyResources(this.menuGroupBoxModeSelector, "menuGroupBoxModeSelector");
            this.menuGroupBoxModeSelector.Name = "menuGroupBoxModeSelector";
            // 
            // labelQuickStart
            // 
            resources.ApplyResources(this.labelQuickStart, "labelQuickStart");
            this.labelQuickStart.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelQuickStart.BorderWidth = 1F;
            this.labelQuickStart.Name = "labelQuickStart";
            this.labelQuickStart.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelQuickStart.SubIndicatorItem01 = true;
            this.labelQuickStart.SubText = "";
            this.labelQuickStart.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelQuickStart.Tag = "0";
            this.labelQuickStart.Click += new System.EventHandler(this.label_Click);
            // 
            // roundButtonQuickStart
            // 
            this.roundButtonQuickStart.Checked = true;
            resources.ApplyResources(this.roundButtonQuickStart, "roundButtonQuickStart");
            this.roundButtonQuickStart.ImageTransparentColor = System.Drawing.Color.Empty;
            this.roundButtonQuickStart.Name = "roundButtonQuickStart";
            this.roundButtonQuickStart.UseVisualStyleBackColor = true;
            this.roundButtonQuickStart.Click += new System.EventHandler(this.OnMainButtonsClick);
            // 
            // labelSessionDownload
            // 
            this.labelSessionDownload.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSessionDownload.BorderWidth = 1F;
            resources.ApplyResources(this.labelSessionDownload, "labelSessionDownload");
            this.labelSessionDownload.Name = "labelSessionDownload";
            this.labelSessionDownload.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSessionDownload.SubIndicatorItem01 = true;
            this.labelSessionDownload.SubText = "";
            this.labelSessionDownload.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelSessionDownload.Tag = "2";
            this.labelSessionDownload.Click += new System.EventHandler(this.label_Click);
            // 
            // labelClientUpload
            // 
            this.labelClientUpload.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelClientUpload.BorderWidth = 1F;
            resources.ApplyResources(this.labelClientUpload, "labelClientUpload");
            this.labelClientUpload.Name = "labelClientUpload";
            this.labelClientUpload.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelClientUpload.SubIndicatorItem01 = true;
            this.labelClientUpload.SubText = "";
            this.labelClientUpload.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelClientUpload.Tag = "1";
            this.labelClientUpload.Click += new System.EventHandler(this.label_Click);
            // 
            // menuToolStripMenuItemMain
            // 
            this.menuToolStripMenuItemMain.BackColor = System.Drawing.Color.Transparent;
            this.menuToolStripMenuItemMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSetup,
            this.toolStripMenuItemHelp});
            resources.ApplyResources(this.menuToolStripMenuItemMain, "menuToolStripMenuItemMain");
            this.menuToolStripMenuItemMain.ForeColor = System.Drawing.Color.White;
            this.menuToolStripMenuItemMain.Name = "menuToolStripMenuItemMain";
            this.menuStripExtender1.SetReference(this.menuToolStripMenuItemMain, this.menuToolStripMenuItemMain);
            this.menuToolStripMenuItemMain.DropDownOpening += new System.EventHandler(this.menuToolStripMenuItemMain_DropDownOpening);
            // 
            // toolStripMenuItemSetup
            // 
            this.toolStripMenuItemSetup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.toolStripMenuItemSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemHardwareProtocols,
            this.setTimeOnHardwareToolStripMenuItem,
            this.startupScreenToolStripMenuItem,
            this.forcedSavingToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.rememberWindowPositionToolStripMenuItem,
            this.enableBluetoothToolStripMenuItem,
            this.enableQuickTransferToolStripMenuItem,
            this.resetStandaloneDatabaseToolStripMenuItem,
            this.saveDatabaseReportToolStripMenuItem});
            resources.ApplyResources(this.toolStripMenuItemSetup, "toolStripMenuItemSetup");
            this.toolStripMenuItemSetup.ForeColor = System.Drawing.Color.Black;
            this.toolStripMenuItemSetup.Name = "toolStripMenuItemSetup";
            this.menuStripExtender1.SetReference(this.toolStripMenuItemSetup, this.toolStripMenuItemSetup);
            // 
            // toolStripMenuItemHardwareProtocols
            // 
            this.toolStripMenuItemHardwareProtocols.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.toolStripMenuItemHardwareProtocols.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripMenuItemHardwareProtocols, "toolStripMenuItemHardwareProtocols");
            this.toolStripMenuItemHardwareProtocols.ForeColor = System.Drawing.Color.Black;
            this.toolStripMenuItemHardwareProtocols.Name = "toolStripMenuItemHardwareProtocols";
            this.menuStripExtender1.SetReference(this.toolStripMenuItemHardwareProtocols, this.toolStripMenuItemHardwareProtocols);
            this.toolStripMenuItemHardwareProtocols.Click += new System.EventHandler(this.toolStripMenuItemHardwareProtocols_Click);
            // 
            // setTimeOnHardwareToolStripMenuItem
            // 
            this.setTimeOnHardwareToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.setTimeOnHardwareToolStripMenuItem.Checked = true;
            this.setTimeOnHardwareToolStripMenuItem.CheckOnClick = true;
            this.setTimeOnHardwareToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setTimeOnHardwareToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.setTimeOnHardwareToolStripMenuItem, "setTimeOnHardwareToolStripMenuItem");
            this.setTimeOnHardwareToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.setTimeOnHardwareToolStripMenuItem.Name = "setTimeOnHardwareToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.setTimeOnHardwareToolStripMenuItem, this.setTimeOnHardwareToolStripMenuItem);
            this.setTimeOnHardwareToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.setTimeOnHardwareToolStripMenuItem_CheckStateChanged);
            // 
            // startupScreenToolStripMenuItem
            // 
            this.startupScreenToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.startupScreenToolStripMenuItem, "startupScreenToolStripMenuItem");
            this.startupScreenToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.startupScreenToolStripMenuItem.Name = "startupScreenToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.startupScreenToolStripMenuItem, this.startupScreenToolStripMenuItem);
            this.startupScreenToolStripMenuItem.Click += new System.EventHandler(this.startupScreenToolStripMenuItem_Click);
            // 
            // forcedSavingToolStripMenuItem
            // 
            this.forcedSavingToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.forcedSavingToolStripMenuItem, "forcedSavingToolStripMenuItem");
            this.forcedSavingToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.forcedSavingToolStripMenuItem.Name = "forcedSavingToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.forcedSavingToolStripMenuItem, this.forcedSavingToolStripMenuItem);
            this.forcedSavingToolStripMenuItem.Click += new System.EventHandler(this.forcedSavingToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.languageToolStripMenuItem, this.languageToolStripMenuItem);
            // 
            // rememberWindowPositionToolStripMenuItem
            // 
            this.rememberWindowPositionToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.rememberWindowPositionToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.rememberWindowPositionToolStripMenuItem, "rememberWindowPositionToolStripMenuItem");
            this.rememberWindowPositionToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.rememberWindowPositionToolStripMenuItem.Name = "rememberWindowPositionToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.rememberWindowPositionToolStripMenuItem, this.rememberWindowPositionToolStripMenuItem);
            this.rememberWindowPositionToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.rememberWindowPositionToolStripMenuItem_CheckStateChanged);
            // 
            // enableBluetoothToolStripMenuItem
            // 
            this.enableBluetoothToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.enableBluetoothToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.enableBluetoothToolStripMenuItem, "enableBluetoothToolStripMenuItem");
            this.enableBluetoothToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.enableBluetoothToolStripMenuItem.Name = "enableBluetoothToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.enableBluetoothToolStripMenuItem, this.enableBluetoothToolStripMenuItem);
            this.enableBluetoothToolStripMenuItem.CheckedChanged += new System.EventHandler(this.enableBluetoothToolStripMenuItem_CheckedChanged);
            // 
            // enableQuickTransferToolStripMenuItem
            // 
            this.enableQuickTransferToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.enableQuickTransferToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.enableQuickTransferToolStripMenuItem, "enableQuickTransferToolStripMenuItem");
            this.enableQuickTransferToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.enableQuickTransferToolStripMenuItem.Name = "enableQuickTransferToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.enableQuickTransferToolStripMenuItem, this.enableQuickTransferToolStripMenuItem);
            this.enableQuickTransferToolStripMenuItem.CheckedChanged += new System.EventHandler(this.enableQuickTransferToolStripMenuItem_CheckedChanged);
            // 
            // resetStandaloneDatabaseToolStripMenuItem
            // 
            this.resetStandaloneDatabaseToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.resetStandaloneDatabaseToolStripMenuItem, "resetStandaloneDatabaseToolStripMenuItem");
            this.resetStandaloneDatabaseToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.resetStandaloneDatabaseToolStripMenuItem.Name = "resetStandaloneDatabaseToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.resetStandaloneDatabaseToolStripMenuItem, this.resetStandaloneDatabaseToolStripMenuItem);
            this.resetStandaloneDatabaseToolStripMenuItem.Click += new System.EventHandler(this.resetStandaloneDatabaseToolStripMenuItem_Click);
            // 
            // saveDatabaseReportToolStripMenuItem
            // 
            this.saveDatabaseReportToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.saveDatabaseReportToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.saveDatabaseReportToolStripMenuItem, "saveDatabaseReportToolStripMenuItem");
            this.saveDatabaseReportToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.saveDatabaseReportToolStripMenuItem.Name = "saveDatabaseReportToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.saveDatabaseReportToolStripMenuItem, this.saveDatabaseReportToolStripMenuItem);
            this.saveDatabaseReportToolStripMenuItem.Click += new System.EventHandler(this.saveDatabaseReportToolStripMenuItem_Click);
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAbout,
            this.instructionsForUseToolStripMenuItem1});
            resources.ApplyResources(this.toolStripMenuItemHelp, "toolStripMenuItemHelp");
            this.toolStripMenuItemHelp.ForeColor = System.Drawing.Color.Black;
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            this.menuStripExtender1.SetReference(this.toolStripMenuItemHelp, this.toolStripMenuItemHelp);
            // 
            // toolStripMenuItemAbout
            // 
            this.toolStripMenuItemAbout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.toolStripMenuItemAbout, "toolStripMenuItemAbout");
            this.toolStripMenuItemAbout.ForeColor = System.Drawing.Color.Black;
            this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
            this.menuStripExtender1.SetReference(this.toolStripMenuItemAbout, this.toolStripMenuItemAbout);
            this.toolStripMenuItemAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
            // 
            // instructionsForUseToolStripMenuItem1
            // 
            this.instructionsForUseToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.instructionsForUseToolStripMenuItem1, "instructionsForUseToolStripMenuItem1");
            this.instructionsForUseToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
            this.instructionsForUseToolStripMenuItem1.Name = "instructionsForUseToolStripMenuItem1";
            this.menuStripExtender1.SetReference(this.instructionsForUseToolStripMenuItem1, this.instructionsForUseToolStripMenuItem1);
            this.instructionsForUseToolStripMenuItem1.Click += new System.EventHandler(this.instructionsForUseToolStripMenuItem1_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItemMain});
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // menuGroupBox3
            // 
            this.menuGroupBox3.CanToggle = false;
            this.menuGroupBox3.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox3.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBox3.CaptionHeight = 32;
            this.menuGroupBox3.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.ms;
            this.menuGroupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox3.Controls.Add(this.menuStrip);
            resources.ApplyResources(this.menuGroupBox3, "menuGroupBox3");
            this.menuGroupBox3.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox3.HideControlsInCaption = false;
            this.menuGroupBox3.Name = "menuGroupBox3";
            this.menuGroupBox3.RoundedCorners = ((ZALNERO.Common.UI.Corners)(((ZALNERO.Common.UI.Corners.UpperLeft | ZALNERO.Common.UI.Corners.UpperRight) 
            | ZALNERO.Common.UI.Corners.LowerLeft)));
            // 
            // menuGroupBoxQuickTransfer
            // 
            resources.ApplyResources(this.menuGroupBoxQuickTransfer, "menuGroupBoxQuickTransfer");
            this.menuGroupBoxQuickTransfer.CanToggle = false;
            this.menuGroupBoxQuickTransfer.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBoxQuickTransfer.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBoxQuickTransfer.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.ms;
            this.menuGroupBoxQuickTransfer.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBoxQuickTransfer.Controls.Add(this.flowPanelQuickTRansfer);
            this.menuGroupBoxQuickTransfer.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxQuickTransfer.HideControlsInCaption = false;
            this.menuGroupBoxQuickTransfer.Name = "menuGroupBoxQuickTransfer";
            // 
            // flowPanelQuickTRansfer
            // 
            resources.ApplyResources(this.flowPanelQuickTRansfer, "flowPanelQuickTRansfer");
            this.flowPanelQuickTRansfer.Controls.Add(this.panel1);
            this.flowPanelQuickTRansfer.Controls.Add(this.labelQuick);
            this.flowPanelQuickTRansfer.Name = "flowPanelQuickTRansfer";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.roundButtonQuickTransfer);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // roundButtonQuickTransfer
            // 
            this.roundButtonQuickTransfer.Checked = true;
            resources.ApplyResources(this.roundButtonQuickTransfer, "roundButtonQuickTransfer");
            this.roundButtonQuickTransfer.ImageTransparentColor = System.Drawing.Color.Empty;
            this.roundButtonQuickTransfer.Name = "roundButtonQuickTransfer";
            this.roundButtonQuickTransfer.UseVisualStyleBackColor = true;
            this.roundButtonQuickTransfer.Click += new System.EventHandler(this.roundButtonQuickTransfer_Click);
            // 
            // labelQuick
            // 
            this.labelQuick.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelQuick.BorderWidth = 1F;
            resources.ApplyResources(this.labelQuick, "labelQuick");
            this.labelQuick.Name = "labelQuick";
            this.labelQuick.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelQuick.SubIndicatorItem01 = true;
            this.labelQuick.SubText = "";
            this.labelQuick.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // flowPanel1
            // 
            this.flowPanel1.Controls.Add(this.menuGroupBoxQuickTransfer);
            this.flowPanel1.Controls.Add(this.panelCombined);
            this.flowPanel1.Controls.Add(this.labelInstrumentImage);
            resources.ApplyResources(this.flowPanel1, "flowPanel1");
            this.flowPanel1.Name = "flowPanel1";
            // 
            // panelCombined
            // 
            resources.ApplyResources(this.panelCombined, "panelCombined");
            this.panelCombined.Controls.Add(this.earSelectionButton);
            this.panelCombined.Controls.Add(grouper1);
            this.panelCombined.Controls.Add(menuGroupBox1);
            this.panelCombined.Name = "panelCombined";
            // 
            // earSelectionButton
            // 
            this.earSelectionButton.Checked = false;
            this.earSelectionButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.earSelectionButton, "earSelectionButton");
            this.earSelectionButton.Name = "earSelectionButton";
            this.earSelectionButton.UseVisualStyleBackColor = false;
            // 
            // labelInstrumentImage
            // 
            resources.ApplyResources(this.labelInstrumentImage, "labelInstrumentImage");
            this.labelInstrumentImage.Controls.Add(this.labelInstrument);
            this.labelInstrumentImage.Controls.Add(this.signalStrength1);
            this.labelInstrumentImage.Controls.Add(this.progressIndicatorTest);
            this.labelInstrumentImage.Name = "labelInstrumentImage";
            // 
            // labelInstrument
            // 
            this.labelInstrument.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelInstrument.BorderWidth = 1F;
            resources.ApplyResources(this.labelInstrument, "labelInstrument");
            this.labelInstrument.Name = "labelInstrument";
            this.labelInstrument.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelInstrument.SubIndicatorItem01 = true;
            this.labelInstrument.SubText = "";
            this.labelInstrument.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // signalStrength1
            // 
            this.signalStrength1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.signalStrength1, "signalStrength1");
            this.signalStrength1.Name = "signalStrength1";
            // 
            // progressIndicatorTest
            // 
            this.progressIndicatorTest.Active = true;
            resources.ApplyResources(this.progressIndicatorTest, "progressIndicatorTest");
            this.progressIndicatorTest.ForeColor = System.Drawing.Color.White;
            this.progressIndicatorTest.InnerCircleRadius = 30;
            this.progressIndicatorTest.Name = "progressIndicatorTest";
            this.progressIndicatorTest.NumberSpoke = 30;
            this.progressIndicatorTest.OuterCircleRadius = 35;
            this.progressIndicatorTest.ProgressValue = 25;
            this.progressIndicatorTest.ShowText = true;
            // 
            // ServiceControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.flowPanel1);
            this.Controls.Add(this.menuGroupBox3);
            this.Controls.Add(this.menuGroupBoxModeSelector);
            this.Controls.Add(this.contentFrame);
            resources.ApplyResources(this, "$this");
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "ServiceControl";
            grouper1.ResumeLayout(false);
            menuGroupBox1.ResumeLayout(false);
            this.menuGroupBoxModeSelector.ResumeLayout(false);
            this.menuGroupBoxModeSelector.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.menuGroupBox3.ResumeLayout(false);
            this.menuGroupBox3.PerformLayout();
            this.menuGroupBoxQuickTransfer.ResumeLayout(false);
            this.menuGroupBoxQuickTransfer.PerformLayout();
            this.flowPanelQuickTRansfer.ResumeLayout(false);
            this.flowPanelQuickTRansfer.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowPanel1.ResumeLayout(false);
            this.flowPanel1.PerformLayout();
            this.panelCombined.ResumeLayout(false);
            this.labelInstrumentImage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private ZALNERO.Common.UI.ContentFrame contentFrame;
        private ZALNERO.Common.UI.ListView listHwProtocols;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private ZALNERO.Common.UI.Button button7;
        private ZALNERO.Common.UI.Button button8;
        private ZALNERO.Common.UI.GroupBox groupBox10;
        private ZALNERO.Common.UI.RoundButton roundButtonTransferPatients;
        private ZALNERO.Common.UI.RoundButton roundButtonSync;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBoxModeSelector;
        private ZALNERO.Common.UI.Label labelSessionDownload;
        private ZALNERO.Common.UI.Label labelClientUpload;
        private ZALNERO.Common.UI.MenuStripExtender menuStripExtender1;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuToolStripMenuItemMain;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHardwareProtocols;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAbout;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox3;
        private ZALNERO.Common.UI.Label labelQuickStart;
        private ZALNERO.Common.UI.RoundButton roundButtonQuickStart;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setTimeOnHardwareToolStripMenuItem;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBoxQuickTransfer;
        private ZALNERO.Common.UI.RoundButton roundButtonQuickTransfer;
        private ZALNERO.Common.UI.FlowPanel flowPanelQuickTRansfer;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.Label labelQuick;
        private System.Windows.Forms.ToolStripMenuItem instructionsForUseToolStripMenuItem1;
        protected ZALNERO.Common.UI.ComboBox comboBoxProtocols;
        protected ZALNERO.Common.UI.IconButton jumptoActual;
        protected ZALNERO.Common.UI.ComboBox comboBoxHistorical;
        private ZALNERO.Common.UI.FlowPanel flowPanel1;
        private ZALNERO.Common.UI.Panel panelCombined;
        protected ZALNERO.Common.UI.RoundButton earSelectionButton;
        private System.Windows.Forms.ToolStripMenuItem startupScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem forcedSavingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rememberWindowPositionToolStripMenuItem;
        private ZALNERO.Common.UI.Label label1;
        private ZALNERO.Common.UI.Panel labelInstrumentImage;
        private ZALNERO.SuiteCommon.SuiteUi.SignalStrength signalStrength1;
        private ZALNERO.Common.UI.ProgressIndicator progressIndicatorTest;
        private ZALNERO.Common.UI.Label labelInstrument;
        private System.Windows.Forms.ToolStripMenuItem enableBluetoothToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetStandaloneDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableQuickTransferToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveDatabaseReportToolStripMenuItem;
    }
}
