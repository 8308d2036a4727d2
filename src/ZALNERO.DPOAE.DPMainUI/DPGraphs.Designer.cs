namespace ZALNERO.DPOAE.DPMainUI {
	partial class DPGraphs {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.contextMenuStripGraph = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restoreViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.frequencyPlus100ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.frequencyPlus10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.frequencyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.frequencyMinus10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.frequencyMinus100ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.levelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nExtMeasurementPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.continueMeasureFrequencylevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.normDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.maleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.femaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.infantToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.upperPercentileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemUpper99 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemUpper95 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemUpper90 = new System.Windows.Forms.ToolStripMenuItem();
			this.offToolStripMenuItemUpper = new System.Windows.Forms.ToolStripMenuItem();
			this.lowerPercentileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLower10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLower5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLower1 = new System.Windows.Forms.ToolStripMenuItem();
			this.offToolStripMenuItemLower = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
			this.panelUpper = new ZALNERO.Common.UI.Panel();
			this.tableLayoutPanelUpper = new ZALNERO.Common.UI.TableLayoutPanel();
			this.chartUpperLeftAlternate = new ZALNERO.DPOAE.UI.DPTestUI.TestUIProbeCheck();
			this.chartUpperLeft = new ZALNERO.DPOAE.UI.DPTestUI.TestUIResponse();
			this.panelLower = new ZALNERO.Common.UI.Panel();
			this.tableLayoutPanelLower = new ZALNERO.Common.UI.TableLayoutPanel();
			this.chartLowerLeftAlternate = new ZALNERO.DPOAE.UI.DPTestUI.TestUIIO();
			this.chartLowerLeft = new ZALNERO.DPOAE.UI.DPTestUI.TestUIGram();
			this.panelUpperRight = new ZALNERO.Common.UI.Panel();
			this.tableLayoutPanelUpperRight = new ZALNERO.Common.UI.TableLayoutPanel();
			this.chartUpperRightAlternate = new ZALNERO.DPOAE.UI.DPTestUI.TestUIProbeCheck();
			this.chartUpperRight = new ZALNERO.DPOAE.UI.DPTestUI.TestUIResponse();
			this.panelLowerRight = new ZALNERO.Common.UI.Panel();
			this.tableLayoutPanelLowerRight = new ZALNERO.Common.UI.TableLayoutPanel();
			this.chartLowerRightAlternate = new ZALNERO.DPOAE.UI.DPTestUI.TestUIIO();
			this.chartLowerRight = new ZALNERO.DPOAE.UI.DPTestUI.TestUIGram();
			this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
			this.pointSummaryTable1 = new ZALNERO.DPOAE.UI.DPTestUI.PointSummaryTable();
			this.testSummaryTable1 = new ZALNERO.DPOAE.UI.DPTestUI.TestSummaryTable();
			this.contextMenuStripGraph.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panelUpper.SuspendLayout();
			this.tableLayoutPanelUpper.SuspendLayout();
			this.panelLower.SuspendLayout();
			this.tableLayoutPanelLower.SuspendLayout();
			this.panelUpperRight.SuspendLayout();
			this.tableLayoutPanelUpperRight.SuspendLayout();
			this.panelLowerRight.SuspendLayout();
			this.tableLayoutPanelLowerRight.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStripGraph
			// 
			this.contextMenuStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.viewToolStripMenuItem,
			this.addToolStripMenuItem,
			this.nExtMeasurementPointToolStripMenuItem,
			this.continueMeasureFrequencylevelToolStripMenuItem,
			this.normDataToolStripMenuItem});
			this.contextMenuStripGraph.Name = "contextMenuStripGraph";
			this.contextMenuStripGraph.Size = new System.Drawing.Size(277, 114);
			this.contextMenuStripGraph.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGraph_Opening);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.zoomInToolStripMenuItem,
			this.zoomOutToolStripMenuItem,
			this.restoreViewToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(276, 22);
			this.viewToolStripMenuItem.Text = "View";
			// 
			// zoomInToolStripMenuItem
			// 
			this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
			this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.zoomInToolStripMenuItem.Text = "Zoom in";
			this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
			// 
			// zoomOutToolStripMenuItem
			// 
			this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
			this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.zoomOutToolStripMenuItem.Text = "Zoom out";
			this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
			// 
			// restoreViewToolStripMenuItem
			// 
			this.restoreViewToolStripMenuItem.Name = "restoreViewToolStripMenuItem";
			this.restoreViewToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.restoreViewToolStripMenuItem.Text = "Restore view";
			this.restoreViewToolStripMenuItem.Click += new System.EventHandler(this.restoreViewToolStripMenuItem_Click);
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.frequencyPlus100ToolStripMenuItem,
			this.frequencyPlus10ToolStripMenuItem,
			this.frequencyToolStripMenuItem,
			this.frequencyMinus10ToolStripMenuItem,
			this.frequencyMinus100ToolStripMenuItem,
			this.levelToolStripMenuItem});
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(276, 22);
			this.addToolStripMenuItem.Text = "&Add";
			// 
			// frequencyPlus100ToolStripMenuItem
			// 
			this.frequencyPlus100ToolStripMenuItem.Name = "frequencyPlus100ToolStripMenuItem";
			this.frequencyPlus100ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.frequencyPlus100ToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
			// 
			// frequencyPlus10ToolStripMenuItem
			// 
			this.frequencyPlus10ToolStripMenuItem.Name = "frequencyPlus10ToolStripMenuItem";
			this.frequencyPlus10ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.frequencyPlus10ToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
			// 
			// frequencyToolStripMenuItem
			// 
			this.frequencyToolStripMenuItem.Name = "frequencyToolStripMenuItem";
			this.frequencyToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.frequencyToolStripMenuItem.Text = "&Frequency";
			this.frequencyToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
			// 
			// frequencyMinus10ToolStripMenuItem
			// 
			this.frequencyMinus10ToolStripMenuItem.Name = "frequencyMinus10ToolStripMenuItem";
			this.frequencyMinus10ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.frequencyMinus10ToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
			// 
			// frequencyMinus100ToolStripMenuItem
			// 
			this.frequencyMinus100ToolStripMenuItem.Name = "frequencyMinus100ToolStripMenuItem";
			this.frequencyMinus100ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.frequencyMinus100ToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
			// 
			// levelToolStripMenuItem
			// 
			this.levelToolStripMenuItem.Name = "levelToolStripMenuItem";
			this.levelToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.levelToolStripMenuItem.Text = "&Level";
			this.levelToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
			// 
			// nExtMeasurementPointToolStripMenuItem
			// 
			this.nExtMeasurementPointToolStripMenuItem.Name = "nExtMeasurementPointToolStripMenuItem";
			this.nExtMeasurementPointToolStripMenuItem.Size = new System.Drawing.Size(276, 22);
			this.nExtMeasurementPointToolStripMenuItem.Text = "Next measurement point";
			this.nExtMeasurementPointToolStripMenuItem.Click += new System.EventHandler(this.nExtMeasurementPointToolStripMenuItem_Click);
			// 
			// continueMeasureFrequencylevelToolStripMenuItem
			// 
			this.continueMeasureFrequencylevelToolStripMenuItem.Name = "continueMeasureFrequencylevelToolStripMenuItem";
			this.continueMeasureFrequencylevelToolStripMenuItem.Size = new System.Drawing.Size(276, 22);
			this.continueMeasureFrequencylevelToolStripMenuItem.Text = "&Measure only selected frequency/level";
			this.continueMeasureFrequencylevelToolStripMenuItem.Click += new System.EventHandler(this.continueMeasureFrequencylevelToolStripMenuItem_Click);
			// 
			// normDataToolStripMenuItem
			// 
			this.normDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.maleToolStripMenuItem,
			this.femaleToolStripMenuItem,
			this.infantToolStripMenuItem,
			this.noneToolStripMenuItem,
			this.toolStripSeparator1,
			this.upperPercentileToolStripMenuItem,
			this.lowerPercentileToolStripMenuItem});
			this.normDataToolStripMenuItem.Name = "normDataToolStripMenuItem";
			this.normDataToolStripMenuItem.Size = new System.Drawing.Size(276, 22);
			this.normDataToolStripMenuItem.Text = "&DPOAE norm data";
			// 
			// maleToolStripMenuItem
			// 
			this.maleToolStripMenuItem.CheckOnClick = true;
			this.maleToolStripMenuItem.Name = "maleToolStripMenuItem";
			this.maleToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.maleToolStripMenuItem.Tag = "1";
			this.maleToolStripMenuItem.Text = "&Male";
			this.maleToolStripMenuItem.Click += new System.EventHandler(this.normDataToolStripMenuItem_Click);
			// 
			// femaleToolStripMenuItem
			// 
			this.femaleToolStripMenuItem.CheckOnClick = true;
			this.femaleToolStripMenuItem.Name = "femaleToolStripMenuItem";
			this.femaleToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.femaleToolStripMenuItem.Tag = "2";
			this.femaleToolStripMenuItem.Text = "&Female";
			this.femaleToolStripMenuItem.Click += new System.EventHandler(this.normDataToolStripMenuItem_Click);
			// 
			// infantToolStripMenuItem
			// 
			this.infantToolStripMenuItem.CheckOnClick = true;
			this.infantToolStripMenuItem.Name = "infantToolStripMenuItem";
			this.infantToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.infantToolStripMenuItem.Tag = "4";
			this.infantToolStripMenuItem.Text = "&Newborn";
			this.infantToolStripMenuItem.Click += new System.EventHandler(this.normDataToolStripMenuItem_Click);
			// 
			// noneToolStripMenuItem
			// 
			this.noneToolStripMenuItem.Checked = true;
			this.noneToolStripMenuItem.CheckOnClick = true;
			this.noneToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
			this.noneToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.noneToolStripMenuItem.Tag = "0";
			this.noneToolStripMenuItem.Text = "&None";
			this.noneToolStripMenuItem.Click += new System.EventHandler(this.normDataToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(158, 6);
			// 
			// upperPercentileToolStripMenuItem
			// 
			this.upperPercentileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemUpper99,
			this.toolStripMenuItemUpper95,
			this.toolStripMenuItemUpper90,
			this.offToolStripMenuItemUpper});
			this.upperPercentileToolStripMenuItem.Name = "upperPercentileToolStripMenuItem";
			this.upperPercentileToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.upperPercentileToolStripMenuItem.Text = "Upper Percentile";
			// 
			// toolStripMenuItemUpper99
			// 
			this.toolStripMenuItemUpper99.CheckOnClick = true;
			this.toolStripMenuItemUpper99.Name = "toolStripMenuItemUpper99";
			this.toolStripMenuItemUpper99.Size = new System.Drawing.Size(96, 22);
			this.toolStripMenuItemUpper99.Tag = "99";
			this.toolStripMenuItemUpper99.Text = "99%";
			this.toolStripMenuItemUpper99.Click += new System.EventHandler(this.PercentilChecked);
			// 
			// toolStripMenuItemUpper95
			// 
			this.toolStripMenuItemUpper95.Checked = true;
			this.toolStripMenuItemUpper95.CheckOnClick = true;
			this.toolStripMenuItemUpper95.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItemUpper95.Name = "toolStripMenuItemUpper95";
			this.toolStripMenuItemUpper95.Size = new System.Drawing.Size(96, 22);
			this.toolStripMenuItemUpper95.Tag = "95";
			this.toolStripMenuItemUpper95.Text = "95%";
			this.toolStripMenuItemUpper95.Click += new System.EventHandler(this.PercentilChecked);
			// 
			// toolStripMenuItemUpper90
			// 
			this.toolStripMenuItemUpper90.CheckOnClick = true;
			this.toolStripMenuItemUpper90.Name = "toolStripMenuItemUpper90";
			this.toolStripMenuItemUpper90.Size = new System.Drawing.Size(96, 22);
			this.toolStripMenuItemUpper90.Tag = "90";
			this.toolStripMenuItemUpper90.Text = "90%";
			this.toolStripMenuItemUpper90.Click += new System.EventHandler(this.PercentilChecked);
			// 
			// offToolStripMenuItemUpper
			// 
			this.offToolStripMenuItemUpper.CheckOnClick = true;
			this.offToolStripMenuItemUpper.Name = "offToolStripMenuItemUpper";
			this.offToolStripMenuItemUpper.Size = new System.Drawing.Size(96, 22);
			this.offToolStripMenuItemUpper.Tag = "0";
			this.offToolStripMenuItemUpper.Text = "Off";
			this.offToolStripMenuItemUpper.Click += new System.EventHandler(this.PercentilChecked);
			// 
			// lowerPercentileToolStripMenuItem
			// 
			this.lowerPercentileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemLower10,
			this.toolStripMenuItemLower5,
			this.toolStripMenuItemLower1,
			this.offToolStripMenuItemLower});
			this.lowerPercentileToolStripMenuItem.Name = "lowerPercentileToolStripMenuItem";
			this.lowerPercentileToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.lowerPercentileToolStripMenuItem.Text = "Lower Percentile";
			// 
			// toolStripMenuItemLower10
			// 
			this.toolStripMenuItemLower10.CheckOnClick = true;
			this.toolStripMenuItemLower10.Name = "toolStripMenuItemLower10";
			this.toolStripMenuItemLower10.Size = new System.Drawing.Size(96, 22);
			this.toolStripMenuItemLower10.Tag = "10";
			this.toolStripMenuItemLower10.Text = "10%";
			this.toolStripMenuItemLower10.Click += new System.EventHandler(this.PercentilChecked);
			// 
			// toolStripMenuItemLower5
			// 
			this.toolStripMenuItemLower5.Checked = true;
			this.toolStripMenuItemLower5.CheckOnClick = true;
			this.toolStripMenuItemLower5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItemLower5.Name = "toolStripMenuItemLower5";
			this.toolStripMenuItemLower5.Size = new System.Drawing.Size(96, 22);
			this.toolStripMenuItemLower5.Tag = "5";
			this.toolStripMenuItemLower5.Text = "5%";
			this.toolStripMenuItemLower5.Click += new System.EventHandler(this.PercentilChecked);
			// 
			// toolStripMenuItemLower1
			// 
			this.toolStripMenuItemLower1.CheckOnClick = true;
			this.toolStripMenuItemLower1.Name = "toolStripMenuItemLower1";
			this.toolStripMenuItemLower1.Size = new System.Drawing.Size(96, 22);
			this.toolStripMenuItemLower1.Tag = "1";
			this.toolStripMenuItemLower1.Text = "1%";
			this.toolStripMenuItemLower1.Click += new System.EventHandler(this.PercentilChecked);
			// 
			// offToolStripMenuItemLower
			// 
			this.offToolStripMenuItemLower.CheckOnClick = true;
			this.offToolStripMenuItemLower.Name = "offToolStripMenuItemLower";
			this.offToolStripMenuItemLower.Size = new System.Drawing.Size(96, 22);
			this.offToolStripMenuItemLower.Tag = "0";
			this.offToolStripMenuItemLower.Text = "Off";
			this.offToolStripMenuItemLower.Click += new System.EventHandler(this.PercentilChecked);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 360F));
			this.tableLayoutPanel1.Controls.Add(this.panelUpper, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panelLower, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.panelUpperRight, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.panelLowerRight, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 2, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1078, 586);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// panelUpper
			// 
			this.panelUpper.BackColor = System.Drawing.Color.White;
			this.panelUpper.Controls.Add(this.tableLayoutPanelUpper);
			this.panelUpper.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelUpper.DropShadow = true;
			this.panelUpper.Location = new System.Drawing.Point(0, 0);
			this.panelUpper.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.panelUpper.Name = "panelUpper";
			this.panelUpper.Padding = new System.Windows.Forms.Padding(8);
			this.panelUpper.RoundCorners = ((ZALNERO.Common.UI.Corners)((((ZALNERO.Common.UI.Corners.TopLeft | ZALNERO.Common.UI.Corners.TopRight) 
			| ZALNERO.Common.UI.Corners.BottomLeft) 
			| ZALNERO.Common.UI.Corners.BottomRight)));
			this.panelUpper.Size = new System.Drawing.Size(359, 233);
			this.panelUpper.TabIndex = 0;
			// 
			// tableLayoutPanelUpper
			// 
			this.tableLayoutPanelUpper.ColumnCount = 2;
			this.tableLayoutPanelUpper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelUpper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelUpper.Controls.Add(this.chartUpperLeftAlternate, 0, 0);
			this.tableLayoutPanelUpper.Controls.Add(this.chartUpperLeft, 1, 0);
			this.tableLayoutPanelUpper.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelUpper.Location = new System.Drawing.Point(8, 8);
			this.tableLayoutPanelUpper.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelUpper.Name = "tableLayoutPanelUpper";
			this.tableLayoutPanelUpper.RowCount = 1;
			this.tableLayoutPanelUpper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelUpper.Size = new System.Drawing.Size(343, 217);
			this.tableLayoutPanelUpper.TabIndex = 0;
			// 
			// chartUpperLeftAlternate
			// 
			this.chartUpperLeftAlternate.BackColor = System.Drawing.Color.White;
			this.chartUpperLeftAlternate.CanZoom = false;
			this.chartUpperLeftAlternate.Curve = null;
			this.chartUpperLeftAlternate.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
			this.chartUpperLeftAlternate.Data = null;
			this.chartUpperLeftAlternate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartUpperLeftAlternate.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
			this.chartUpperLeftAlternate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.chartUpperLeftAlternate.HighlightCurve = false;
			this.chartUpperLeftAlternate.HighlightedCurve = null;
			this.chartUpperLeftAlternate.Location = new System.Drawing.Point(0, 0);
			this.chartUpperLeftAlternate.Margin = new System.Windows.Forms.Padding(0);
			this.chartUpperLeftAlternate.Name = "chartUpperLeftAlternate";
			this.chartUpperLeftAlternate.PrintNumber = 0;
			this.chartUpperLeftAlternate.RenderForPrint = false;
			this.chartUpperLeftAlternate.Size = new System.Drawing.Size(171, 217);
			this.chartUpperLeftAlternate.TabIndex = 4;
			this.chartUpperLeftAlternate.Test = null;
			this.chartUpperLeftAlternate.Text = "Probe check";
			// 
			// chartUpperLeft
			// 
			this.chartUpperLeft.BackColor = System.Drawing.Color.White;
			this.chartUpperLeft.CanZoom = true;
			this.chartUpperLeft.Curve = null;
			this.chartUpperLeft.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
			this.chartUpperLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartUpperLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
			this.chartUpperLeft.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.chartUpperLeft.HighlightCurve = false;
			this.chartUpperLeft.HighlightedCurve = null;
			this.chartUpperLeft.Location = new System.Drawing.Point(171, 0);
			this.chartUpperLeft.Margin = new System.Windows.Forms.Padding(0);
			this.chartUpperLeft.Name = "chartUpperLeft";
			this.chartUpperLeft.PrintNumber = 0;
			this.chartUpperLeft.RenderForPrint = false;
			this.chartUpperLeft.Size = new System.Drawing.Size(172, 217);
			this.chartUpperLeft.TabIndex = 1;
			this.chartUpperLeft.Test = null;
			this.chartUpperLeft.Text = "Response";
			// 
			// panelLower
			// 
			this.panelLower.BackColor = System.Drawing.Color.White;
			this.panelLower.Controls.Add(this.tableLayoutPanelLower);
			this.panelLower.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLower.DropShadow = true;
			this.panelLower.Location = new System.Drawing.Point(0, 237);
			this.panelLower.Margin = new System.Windows.Forms.Padding(0, 3, 1, 0);
			this.panelLower.Name = "panelLower";
			this.panelLower.Padding = new System.Windows.Forms.Padding(8);
			this.panelLower.RoundCorners = ((ZALNERO.Common.UI.Corners)((((ZALNERO.Common.UI.Corners.TopLeft | ZALNERO.Common.UI.Corners.TopRight) 
			| ZALNERO.Common.UI.Corners.BottomLeft) 
			| ZALNERO.Common.UI.Corners.BottomRight)));
			this.panelLower.Size = new System.Drawing.Size(358, 349);
			this.panelLower.TabIndex = 1;
			// 
			// tableLayoutPanelLower
			// 
			this.tableLayoutPanelLower.ColumnCount = 2;
			this.tableLayoutPanelLower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelLower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelLower.Controls.Add(this.chartLowerLeftAlternate, 0, 0);
			this.tableLayoutPanelLower.Controls.Add(this.chartLowerLeft, 1, 0);
			this.tableLayoutPanelLower.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelLower.Location = new System.Drawing.Point(8, 8);
			this.tableLayoutPanelLower.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelLower.Name = "tableLayoutPanelLower";
			this.tableLayoutPanelLower.RowCount = 1;
			this.tableLayoutPanelLower.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelLower.Size = new System.Drawing.Size(342, 333);
			this.tableLayoutPanelLower.TabIndex = 0;
			// 
			// chartLowerLeftAlternate
			// 
			this.chartLowerLeftAlternate.BackColor = System.Drawing.Color.White;
			this.chartLowerLeftAlternate.CanZoom = false;
			this.chartLowerLeftAlternate.ContextMenuStrip = this.contextMenuStripGraph;
			this.chartLowerLeftAlternate.Curve = null;
			this.chartLowerLeftAlternate.CustomMargin = new System.Windows.Forms.Padding(-1);
			this.chartLowerLeftAlternate.Data = null;
			this.chartLowerLeftAlternate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartLowerLeftAlternate.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
			this.chartLowerLeftAlternate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.chartLowerLeftAlternate.HighlightCurve = false;
			this.chartLowerLeftAlternate.HighlightedCurve = null;
			this.chartLowerLeftAlternate.Location = new System.Drawing.Point(0, 0);
			this.chartLowerLeftAlternate.Margin = new System.Windows.Forms.Padding(0);
			this.chartLowerLeftAlternate.Name = "chartLowerLeftAlternate";
			this.chartLowerLeftAlternate.PrintNumber = 0;
			this.chartLowerLeftAlternate.RenderForPrint = false;
			this.chartLowerLeftAlternate.Size = new System.Drawing.Size(171, 333);
			this.chartLowerLeftAlternate.TabIndex = 3;
			this.chartLowerLeftAlternate.Test = null;
			this.chartLowerLeftAlternate.Text = "DP-IO";
			this.chartLowerLeftAlternate.SelectedLineChanged += new ZALNERO.DPOAE.UI.DPTestUI.SelectedLineChangedHandler(this.chartLowerLeft_SelectedLineChanged);
			// 
			// chartLowerLeft
			// 
			this.chartLowerLeft.BackColor = System.Drawing.Color.White;
			this.chartLowerLeft.CanZoom = true;
			this.chartLowerLeft.ContextMenuStrip = this.contextMenuStripGraph;
			this.chartLowerLeft.Curve = null;
			this.chartLowerLeft.CustomMargin = new System.Windows.Forms.Padding(-1);
			this.chartLowerLeft.Data = null;
			this.chartLowerLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartLowerLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
			this.chartLowerLeft.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.chartLowerLeft.HighlightCurve = false;
			this.chartLowerLeft.HighlightedCurve = null;
			this.chartLowerLeft.Location = new System.Drawing.Point(171, 0);
			this.chartLowerLeft.Margin = new System.Windows.Forms.Padding(0);
			this.chartLowerLeft.Name = "chartLowerLeft";
			this.chartLowerLeft.NormCategory = ZALNERO.DPOAE.DPCommon.NormCategory.None;
			this.chartLowerLeft.PrintNumber = 0;
			this.chartLowerLeft.RenderForPrint = false;
			this.chartLowerLeft.Size = new System.Drawing.Size(171, 333);
			this.chartLowerLeft.TabIndex = 2;
			this.chartLowerLeft.Test = null;
			this.chartLowerLeft.Text = "DP-Gram";
			this.chartLowerLeft.SelectedLineChanged += new ZALNERO.DPOAE.UI.DPTestUI.SelectedLineChangedHandler(this.chartLowerLeft_SelectedLineChanged);
			// 
			// panelUpperRight
			// 
			this.panelUpperRight.BackColor = System.Drawing.Color.White;
			this.panelUpperRight.Controls.Add(this.tableLayoutPanelUpperRight);
			this.panelUpperRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelUpperRight.DropShadow = true;
			this.panelUpperRight.Location = new System.Drawing.Point(359, 0);
			this.panelUpperRight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.panelUpperRight.Name = "panelUpperRight";
			this.panelUpperRight.Padding = new System.Windows.Forms.Padding(8);
			this.panelUpperRight.RoundCorners = ((ZALNERO.Common.UI.Corners)((((ZALNERO.Common.UI.Corners.TopLeft | ZALNERO.Common.UI.Corners.TopRight) 
			| ZALNERO.Common.UI.Corners.BottomLeft) 
			| ZALNERO.Common.UI.Corners.BottomRight)));
			this.panelUpperRight.Size = new System.Drawing.Size(359, 233);
			this.panelUpperRight.TabIndex = 2;
			// 
			// tableLayoutPanelUpperRight
			// 
			this.tableLayoutPanelUpperRight.ColumnCount = 2;
			this.tableLayoutPanelUpperRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelUpperRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelUpperRight.Controls.Add(this.chartUpperRightAlternate, 0, 0);
			this.tableLayoutPanelUpperRight.Controls.Add(this.chartUpperRight, 1, 0);
			this.tableLayoutPanelUpperRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelUpperRight.Location = new System.Drawing.Point(8, 8);
			this.tableLayoutPanelUpperRight.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelUpperRight.Name = "tableLayoutPanelUpperRight";
			this.tableLayoutPanelUpperRight.RowCount = 1;
			this.tableLayoutPanelUpperRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelUpperRight.Size = new System.Drawing.Size(343, 217);
			this.tableLayoutPanelUpperRight.TabIndex = 0;
			// 
			// chartUpperRightAlternate
			// 
			this.chartUpperRightAlternate.BackColor = System.Drawing.Color.White;
			this.chartUpperRightAlternate.CanZoom = false;
			this.chartUpperRightAlternate.Curve = null;
			this.chartUpperRightAlternate.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
			this.chartUpperRightAlternate.Data = null;
			this.chartUpperRightAlternate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartUpperRightAlternate.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
			this.chartUpperRightAlternate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.chartUpperRightAlternate.HighlightCurve = false;
			this.chartUpperRightAlternate.HighlightedCurve = null;
			this.chartUpperRightAlternate.Location = new System.Drawing.Point(0, 0);
			this.chartUpperRightAlternate.Margin = new System.Windows.Forms.Padding(0);
			this.chartUpperRightAlternate.Name = "chartUpperRightAlternate";
			this.chartUpperRightAlternate.PrintNumber = 0;
			this.chartUpperRightAlternate.RenderForPrint = false;
			this.chartUpperRightAlternate.Size = new System.Drawing.Size(171, 217);
			this.chartUpperRightAlternate.TabIndex = 5;
			this.chartUpperRightAlternate.Test = null;
			this.chartUpperRightAlternate.Text = "Probe check";
			// 
			// chartUpperRight
			// 
			this.chartUpperRight.BackColor = System.Drawing.Color.White;
			this.chartUpperRight.CanZoom = true;
			this.chartUpperRight.Curve = null;
			this.chartUpperRight.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
			this.chartUpperRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartUpperRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
			this.chartUpperRight.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.chartUpperRight.HighlightCurve = false;
			this.chartUpperRight.HighlightedCurve = null;
			this.chartUpperRight.Location = new System.Drawing.Point(171, 0);
			this.chartUpperRight.Margin = new System.Windows.Forms.Padding(0);
			this.chartUpperRight.Name = "chartUpperRight";
			this.chartUpperRight.PrintNumber = 0;
			this.chartUpperRight.RenderForPrint = false;
			this.chartUpperRight.Size = new System.Drawing.Size(172, 217);
			this.chartUpperRight.TabIndex = 0;
			this.chartUpperRight.Test = null;
			this.chartUpperRight.Text = "Response";
			// 
			// panelLowerRight
			// 
			this.panelLowerRight.BackColor = System.Drawing.Color.White;
			this.panelLowerRight.Controls.Add(this.tableLayoutPanelLowerRight);
			this.panelLowerRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLowerRight.DropShadow = true;
			this.panelLowerRight.Location = new System.Drawing.Point(359, 237);
			this.panelLowerRight.Margin = new System.Windows.Forms.Padding(0, 3, 1, 0);
			this.panelLowerRight.Name = "panelLowerRight";
			this.panelLowerRight.Padding = new System.Windows.Forms.Padding(8);
			this.panelLowerRight.RoundCorners = ((ZALNERO.Common.UI.Corners)((((ZALNERO.Common.UI.Corners.TopLeft | ZALNERO.Common.UI.Corners.TopRight) 
			| ZALNERO.Common.UI.Corners.BottomLeft) 
			| ZALNERO.Common.UI.Corners.BottomRight)));
			this.panelLowerRight.Size = new System.Drawing.Size(358, 349);
			this.panelLowerRight.TabIndex = 3;
			// 
			// tableLayoutPanelLowerRight
			// 
			this.tableLayoutPanelLowerRight.ColumnCount = 2;
			this.tableLayoutPanelLowerRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelLowerRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelLowerRight.Controls.Add(this.chartLowerRightAlternate, 0, 0);
			this.tableLayoutPanelLowerRight.Controls.Add(this.chartLowerRight, 1, 0);
			this.tableLayoutPanelLowerRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelLowerRight.Location = new System.Drawing.Point(8, 8);
			this.tableLayoutPanelLowerRight.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelLowerRight.Name = "tableLayoutPanelLowerRight";
			this.tableLayoutPanelLowerRight.RowCount = 1;
			this.tableLayoutPanelLowerRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelLowerRight.Size = new System.Drawing.Size(342, 333);
			this.tableLayoutPanelLowerRight.TabIndex = 0;
			// 
			// chartLowerRightAlternate
			// 
			this.chartLowerRightAlternate.BackColor = System.Drawing.Color.White;
			this.chartLowerRightAlternate.CanZoom = false;
			this.chartLowerRightAlternate.ContextMenuStrip = this.contextMenuStripGraph;
			this.chartLowerRightAlternate.Curve = null;
			this.chartLowerRightAlternate.CustomMargin = new System.Windows.Forms.Padding(-1);
			this.chartLowerRightAlternate.Data = null;
			this.chartLowerRightAlternate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartLowerRightAlternate.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
			this.chartLowerRightAlternate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.chartLowerRightAlternate.HighlightCurve = false;
			this.chartLowerRightAlternate.HighlightedCurve = null;
			this.chartLowerRightAlternate.Location = new System.Drawing.Point(0, 0);
			this.chartLowerRightAlternate.Margin = new System.Windows.Forms.Padding(0);
			this.chartLowerRightAlternate.Name = "chartLowerRightAlternate";
			this.chartLowerRightAlternate.PrintNumber = 0;
			this.chartLowerRightAlternate.RenderForPrint = false;
			this.chartLowerRightAlternate.Size = new System.Drawing.Size(171, 333);
			this.chartLowerRightAlternate.TabIndex = 4;
			this.chartLowerRightAlternate.Test = null;
			this.chartLowerRightAlternate.Text = "DP-IO";
			this.chartLowerRightAlternate.SelectedLineChanged += new ZALNERO.DPOAE.UI.DPTestUI.SelectedLineChangedHandler(this.chartLowerLeft_SelectedLineChanged);
			// 
			// chartLowerRight
			// 
			this.chartLowerRight.BackColor = System.Drawing.Color.White;
			this.chartLowerRight.CanZoom = true;
			this.chartLowerRight.ContextMenuStrip = this.contextMenuStripGraph;
			this.chartLowerRight.Curve = null;
			this.chartLowerRight.CustomMargin = new System.Windows.Forms.Padding(-1);
			this.chartLowerRight.Data = null;
			this.chartLowerRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartLowerRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
			this.chartLowerRight.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.chartLowerRight.HighlightCurve = false;
			this.chartLowerRight.HighlightedCurve = null;
			this.chartLowerRight.Location = new System.Drawing.Point(171, 0);
			this.chartLowerRight.Margin = new System.Windows.Forms.Padding(0);
			this.chartLowerRight.Name = "chartLowerRight";
			this.chartLowerRight.NormCategory = ZALNERO.DPOAE.DPCommon.NormCategory.None;
			this.chartLowerRight.PrintNumber = 0;
			this.chartLowerRight.RenderForPrint = false;
			this.chartLowerRight.Size = new System.Drawing.Size(171, 333);
			this.chartLowerRight.TabIndex = 0;
			this.chartLowerRight.Test = null;
			this.chartLowerRight.Text = "DP-Gram";
			this.chartLowerRight.SelectedLineChanged += new ZALNERO.DPOAE.UI.DPTestUI.SelectedLineChangedHandler(this.chartLowerLeft_SelectedLineChanged);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.pointSummaryTable1, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.testSummaryTable1, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(718, 0);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel1.SetRowSpan(this.tableLayoutPanel2, 2);
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(360, 586);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// pointSummaryTable1
			// 
			this.pointSummaryTable1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pointSummaryTable1.Location = new System.Drawing.Point(2, 200);
			this.pointSummaryTable1.Margin = new System.Windows.Forms.Padding(1, 0, 0, 1);
			this.pointSummaryTable1.Name = "pointSummaryTable1";
			this.pointSummaryTable1.Size = new System.Drawing.Size(358, 385);
			this.pointSummaryTable1.TabIndex = 0;
			this.pointSummaryTable1.Test = null;
			// 
			// testSummaryTable1
			// 
			this.testSummaryTable1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.testSummaryTable1.Location = new System.Drawing.Point(2, 0);
			this.testSummaryTable1.Margin = new System.Windows.Forms.Padding(1, 0, 0, 1);
			this.testSummaryTable1.Name = "testSummaryTable1";
			this.testSummaryTable1.Size = new System.Drawing.Size(358, 199);
			this.testSummaryTable1.TabIndex = 1;
			this.testSummaryTable1.Test = null;
			// 
			// DPGraphs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "DPGraphs";
			this.Size = new System.Drawing.Size(1078, 586);
			this.contextMenuStripGraph.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panelUpper.ResumeLayout(false);
			this.tableLayoutPanelUpper.ResumeLayout(false);
			this.panelLower.ResumeLayout(false);
			this.tableLayoutPanelLower.ResumeLayout(false);
			this.panelUpperRight.ResumeLayout(false);
			this.tableLayoutPanelUpperRight.ResumeLayout(false);
			this.panelLowerRight.ResumeLayout(false);
			this.tableLayoutPanelLowerRight.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
		private ZALNERO.Common.UI.Panel panelUpper;
		private ZALNERO.Common.UI.Panel panelLower;
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelUpper;
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelLower;
		private ZALNERO.DPOAE.UI.DPTestUI.TestUIResponse chartUpperRight;
		private ZALNERO.DPOAE.UI.DPTestUI.TestUIResponse chartUpperLeft;
		private ZALNERO.DPOAE.UI.DPTestUI.TestUIGram chartLowerRight;
		private ZALNERO.DPOAE.UI.DPTestUI.TestUIGram chartLowerLeft;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripGraph;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem frequencyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem levelToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem continueMeasureFrequencylevelToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem normDataToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem maleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem femaleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem infantToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
		private ZALNERO.DPOAE.UI.DPTestUI.TestUIProbeCheck chartUpperLeftAlternate;
		private ZALNERO.DPOAE.UI.DPTestUI.TestUIProbeCheck chartUpperRightAlternate;
		private ZALNERO.DPOAE.UI.DPTestUI.TestUIIO chartLowerRightAlternate;
		private ZALNERO.DPOAE.UI.DPTestUI.TestUIIO chartLowerLeftAlternate;
		private System.Windows.Forms.ToolStripMenuItem upperPercentileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem lowerPercentileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpper90;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpper95;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpper99;
		private System.Windows.Forms.ToolStripMenuItem offToolStripMenuItemUpper;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLower1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLower5;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLower10;
		private System.Windows.Forms.ToolStripMenuItem offToolStripMenuItemLower;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem frequencyPlus10ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem frequencyPlus100ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem frequencyMinus10ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem frequencyMinus100ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem restoreViewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nExtMeasurementPointToolStripMenuItem;
		private ZALNERO.Common.UI.Panel panelUpperRight;
		private ZALNERO.Common.UI.Panel panelLowerRight;
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelUpperRight;
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelLowerRight;
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
		private ZALNERO.DPOAE.UI.DPTestUI.PointSummaryTable pointSummaryTable1;
		private ZALNERO.DPOAE.UI.DPTestUI.TestSummaryTable testSummaryTable1;
	}
}
