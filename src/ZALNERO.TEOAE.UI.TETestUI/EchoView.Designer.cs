namespace ZALNERO.TEOAE.UI.TETestUI
{
    partial class EchoView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EchoView));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripViews = new System.Windows.Forms.ToolStripMenuItem();
            this.FftNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OriginalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._1OctToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._2OctToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._3OctToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._6OctToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._12OctToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ExtendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.femaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newbornToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripUpperPctMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripUpper99MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripUpper95MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripUpper90MenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripUpperNoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLowerPctMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLower10MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLower5MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLower1MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLowerNoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemClinical = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanelEchoView = new ZALNERO.Common.UI.TableLayoutPanel();
            this.panel4 = new ZALNERO.Common.UI.Panel();
            this.teChartFFTResponceRight = new ZALNERO.TEOAE.TETestUIPrint.UI.TEChart();
            this.panel3 = new ZALNERO.Common.UI.Panel();
            this.echoFFTBarViewRight = new ZALNERO.TEOAE.TETestUIPrint.UI.EchoFFTBarView();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.echoFFTBarViewLeft = new ZALNERO.TEOAE.TETestUIPrint.UI.EchoFFTBarView();
            this.panel2 = new ZALNERO.Common.UI.Panel();
            this.teChartFFTResponceLeft = new ZALNERO.TEOAE.TETestUIPrint.UI.TEChart();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanelEchoView.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripViews,
            this.toolStripSeparator2,
            this.ExtendToolStripMenuItem,
            this.normDataToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowCheckMargin = true;
            this.contextMenuStrip1.ShowImageMargin = false;
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripViews
            // 
            this.toolStripViews.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripViews.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FftNewToolStripMenuItem,
            this.OriginalToolStripMenuItem,
            this._1OctToolStripMenuItem,
            this._2OctToolStripMenuItem,
            this._3OctToolStripMenuItem,
            this._6OctToolStripMenuItem,
            this._12OctToolStripMenuItem});
            resources.ApplyResources(this.toolStripViews, "toolStripViews");
            this.toolStripViews.Name = "toolStripViews";
            // 
            // FftNewToolStripMenuItem
            // 
            this.FftNewToolStripMenuItem.Name = "FftNewToolStripMenuItem";
            resources.ApplyResources(this.FftNewToolStripMenuItem, "FftNewToolStripMenuItem");
            this.FftNewToolStripMenuItem.Click += new System.EventHandler(this.FFTToolStripMenuItem_Click);
            // 
            // OriginalToolStripMenuItem
            // 
            this.OriginalToolStripMenuItem.Checked = true;
            this.OriginalToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OriginalToolStripMenuItem.Name = "OriginalToolStripMenuItem";
            resources.ApplyResources(this.OriginalToolStripMenuItem, "OriginalToolStripMenuItem");
            this.OriginalToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemBAND_Click);
            // 
            // _1OctToolStripMenuItem
            // 
            this._1OctToolStripMenuItem.Name = "_1OctToolStripMenuItem";
            resources.ApplyResources(this._1OctToolStripMenuItem, "_1OctToolStripMenuItem");
            this._1OctToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemBAND_Click);
            // 
            // _2OctToolStripMenuItem
            // 
            this._2OctToolStripMenuItem.Name = "_2OctToolStripMenuItem";
            resources.ApplyResources(this._2OctToolStripMenuItem, "_2OctToolStripMenuItem");
            this._2OctToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemBAND_Click);
            // 
            // _3OctToolStripMenuItem
            // 
            this._3OctToolStripMenuItem.Name = "_3OctToolStripMenuItem";
            resources.ApplyResources(this._3OctToolStripMenuItem, "_3OctToolStripMenuItem");
            this._3OctToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemBAND_Click);
            // 
            // _6OctToolStripMenuItem
            // 
            this._6OctToolStripMenuItem.Name = "_6OctToolStripMenuItem";
            resources.ApplyResources(this._6OctToolStripMenuItem, "_6OctToolStripMenuItem");
            this._6OctToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemBAND_Click);
            // 
            // _12OctToolStripMenuItem
            // 
            this._12OctToolStripMenuItem.Name = "_12OctToolStripMenuItem";
            resources.ApplyResources(this._12OctToolStripMenuItem, "_12OctToolStripMenuItem");
            this._12OctToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemBAND_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // ExtendToolStripMenuItem
            // 
            resources.ApplyResources(this.ExtendToolStripMenuItem, "ExtendToolStripMenuItem");
            this.ExtendToolStripMenuItem.Name = "ExtendToolStripMenuItem";
            this.ExtendToolStripMenuItem.Click += new System.EventHandler(this.ExtendToolStripMenuItem_Click);
            // 
            // normDataToolStripMenuItem
            // 
            this.normDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maleToolStripMenuItem,
            this.femaleToolStripMenuItem,
            this.newbornToolStripMenuItem,
            this.noneToolStripMenuItem,
            this.toolStripSeparator4,
            this.toolStripUpperPctMenuItem,
            this.toolStripLowerPctMenuItem});
            this.normDataToolStripMenuItem.Name = "normDataToolStripMenuItem";
            resources.ApplyResources(this.normDataToolStripMenuItem, "normDataToolStripMenuItem");
            // 
            // maleToolStripMenuItem
            // 
            this.maleToolStripMenuItem.Name = "maleToolStripMenuItem";
            resources.ApplyResources(this.maleToolStripMenuItem, "maleToolStripMenuItem");
            this.maleToolStripMenuItem.Click += new System.EventHandler(this.maleToolStripMenuItem_Click);
            // 
            // femaleToolStripMenuItem
            // 
            this.femaleToolStripMenuItem.Name = "femaleToolStripMenuItem";
            resources.ApplyResources(this.femaleToolStripMenuItem, "femaleToolStripMenuItem");
            this.femaleToolStripMenuItem.Click += new System.EventHandler(this.femaleToolStripMenuItem_Click);
            // 
            // newbornToolStripMenuItem
            // 
            this.newbornToolStripMenuItem.Name = "newbornToolStripMenuItem";
            resources.ApplyResources(this.newbornToolStripMenuItem, "newbornToolStripMenuItem");
            this.newbornToolStripMenuItem.Click += new System.EventHandler(this.newbornToolStripMenuItem_Click);
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            resources.ApplyResources(this.noneToolStripMenuItem, "noneToolStripMenuItem");
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripUpperPctMenuItem
            // 
            this.toolStripUpperPctMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripUpper99MenuItem,
            this.toolStripUpper95MenuItem,
            this.toolStripUpper90MenuItem1,
            this.toolStripUpperNoneMenuItem});
            this.toolStripUpperPctMenuItem.Name = "toolStripUpperPctMenuItem";
            resources.ApplyResources(this.toolStripUpperPctMenuItem, "toolStripUpperPctMenuItem");
            // 
            // toolStripUpper99MenuItem
            // 
            this.toolStripUpper99MenuItem.Name = "toolStripUpper99MenuItem";
            resources.ApplyResources(this.toolStripUpper99MenuItem, "toolStripUpper99MenuItem");
            this.toolStripUpper99MenuItem.Click += new System.EventHandler(this.toolStripUpper99MenuItem_Click);
            // 
            // toolStripUpper95MenuItem
            // 
            this.toolStripUpper95MenuItem.Name = "toolStripUpper95MenuItem";
            resources.ApplyResources(this.toolStripUpper95MenuItem, "toolStripUpper95MenuItem");
            this.toolStripUpper95MenuItem.Click += new System.EventHandler(this.toolStripUpper95MenuItem_Click);
            // 
            // toolStripUpper90MenuItem1
            // 
            this.toolStripUpper90MenuItem1.Name = "toolStripUpper90MenuItem1";
            resources.ApplyResources(this.toolStripUpper90MenuItem1, "toolStripUpper90MenuItem1");
            this.toolStripUpper90MenuItem1.Click += new System.EventHandler(this.toolStripUpper90MenuItem1_Click);
            // 
            // toolStripUpperNoneMenuItem
            // 
            this.toolStripUpperNoneMenuItem.Name = "toolStripUpperNoneMenuItem";
            resources.ApplyResources(this.toolStripUpperNoneMenuItem, "toolStripUpperNoneMenuItem");
            this.toolStripUpperNoneMenuItem.Click += new System.EventHandler(this.toolStripUpperNoneMenuItem_Click);
            // 
            // toolStripLowerPctMenuItem
            // 
            this.toolStripLowerPctMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLower10MenuItem,
            this.toolStripLower5MenuItem,
            this.toolStripLower1MenuItem,
            this.toolStripLowerNoneMenuItem});
            this.toolStripLowerPctMenuItem.Name = "toolStripLowerPctMenuItem";
            resources.ApplyResources(this.toolStripLowerPctMenuItem, "toolStripLowerPctMenuItem");
            // 
            // toolStripLower10MenuItem
            // 
            this.toolStripLower10MenuItem.Name = "toolStripLower10MenuItem";
            resources.ApplyResources(this.toolStripLower10MenuItem, "toolStripLower10MenuItem");
            this.toolStripLower10MenuItem.Click += new System.EventHandler(this.toolStripLower10MenuItem_Click);
            // 
            // toolStripLower5MenuItem
            // 
            this.toolStripLower5MenuItem.Name = "toolStripLower5MenuItem";
            resources.ApplyResources(this.toolStripLower5MenuItem, "toolStripLower5MenuItem");
            this.toolStripLower5MenuItem.Click += new System.EventHandler(this.toolStripLower5MenuItem_Click);
            // 
            // toolStripLower1MenuItem
            // 
            this.toolStripLower1MenuItem.Name = "toolStripLower1MenuItem";
            resources.ApplyResources(this.toolStripLower1MenuItem, "toolStripLower1MenuItem");
            this.toolStripLower1MenuItem.Click += new System.EventHandler(this.toolStripLower1MenuItem_Click);
            // 
            // toolStripLowerNoneMenuItem
            // 
            this.toolStripLowerNoneMenuItem.Name = "toolStripLowerNoneMenuItem";
            resources.ApplyResources(this.toolStripLowerNoneMenuItem, "toolStripLowerNoneMenuItem");
            this.toolStripLowerNoneMenuItem.Click += new System.EventHandler(this.toolStripLowerNoneMenuItem_Click);
            // 
            // toolStripMenuItemClinical
            // 
            this.toolStripMenuItemClinical.Name = "toolStripMenuItemClinical";
            resources.ApplyResources(this.toolStripMenuItemClinical, "toolStripMenuItemClinical");
            // 
            // tableLayoutPanelEchoView
            // 
            resources.ApplyResources(this.tableLayoutPanelEchoView, "tableLayoutPanelEchoView");
            this.tableLayoutPanelEchoView.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanelEchoView.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanelEchoView.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanelEchoView.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanelEchoView.Name = "tableLayoutPanelEchoView";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.teChartFFTResponceRight);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.DropShadow = true;
            this.panel4.Name = "panel4";
            this.panel4.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // teChartFFTResponceRight
            // 
            this.teChartFFTResponceRight.BackColor = System.Drawing.Color.White;
            this.teChartFFTResponceRight.CanZoom = false;
            this.teChartFFTResponceRight.ChartType = ZALNERO.TEOAE.TETestUIPrint.UI.TEChartType.FFTResponse;
            this.teChartFFTResponceRight.ContextMenuStrip = this.contextMenuStrip1;
            this.teChartFFTResponceRight.CurvesInFront = false;
            this.teChartFFTResponceRight.CustomMargin = new System.Windows.Forms.Padding(-1, 78, 62, 20);
            resources.ApplyResources(this.teChartFFTResponceRight, "teChartFFTResponceRight");
            this.teChartFFTResponceRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartFFTResponceRight.ForceGdiDrawing = false;
            this.teChartFFTResponceRight.GrayLeftSide = false;
            this.teChartFFTResponceRight.GrayRightSide = false;
            this.teChartFFTResponceRight.IsPrint = false;
            this.teChartFFTResponceRight.IsSelectedEar = true;
            this.teChartFFTResponceRight.LockMarkerToMouse = null;
            this.teChartFFTResponceRight.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartFFTResponceRight.Name = "teChartFFTResponceRight";
            this.teChartFFTResponceRight.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.Male;
            this.teChartFFTResponceRight.RenderForPrint = false;
            this.teChartFFTResponceRight.ShowCoordinateSystems = true;
            this.teChartFFTResponceRight.ShowGridLines = true;
            this.teChartFFTResponceRight.ShowTitlePicture = true;
            this.teChartFFTResponceRight.ShowVertical = false;
            this.teChartFFTResponceRight.TitleText = "TE response1";
            this.teChartFFTResponceRight.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.teChartFFTResponceRight.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.teChartFFTResponceRight.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartFFTResponceRight.VerticalLine = 0D;
            this.teChartFFTResponceRight.XAxisHighlightMax = 0D;
            this.teChartFFTResponceRight.XAxisHighlightMin = 0D;
            this.teChartFFTResponceRight.ZoomAble = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.echoFFTBarViewRight);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.DropShadow = true;
            this.panel3.Name = "panel3";
            this.panel3.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // echoFFTBarViewRight
            // 
            this.echoFFTBarViewRight.BackColor = System.Drawing.Color.Transparent;
            this.echoFFTBarViewRight.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.echoFFTBarViewRight, "echoFFTBarViewRight");
            this.echoFFTBarViewRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.echoFFTBarViewRight.HasNormDataLicense = false;
            this.echoFFTBarViewRight.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.echoFFTBarViewRight.Name = "echoFFTBarViewRight";
            this.echoFFTBarViewRight.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.Male;
            this.echoFFTBarViewRight.ScreenerStatus = ZALNERO.TEOAE.TECommon.ScreenerStatus.NotAvailable;
            this.echoFFTBarViewRight.Title = "TE response3";
            this.echoFFTBarViewRight.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.echoFFTBarViewRight.ViewType = ZALNERO.TEOAE.TECommon.EchoViewType.AdvancedBandView;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.echoFFTBarViewLeft);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.DropShadow = true;
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // echoFFTBarViewLeft
            // 
            this.echoFFTBarViewLeft.BackColor = System.Drawing.Color.Transparent;
            this.echoFFTBarViewLeft.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.echoFFTBarViewLeft, "echoFFTBarViewLeft");
            this.echoFFTBarViewLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.echoFFTBarViewLeft.HasNormDataLicense = false;
            this.echoFFTBarViewLeft.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.echoFFTBarViewLeft.Name = "echoFFTBarViewLeft";
            this.echoFFTBarViewLeft.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.Male;
            this.echoFFTBarViewLeft.ScreenerStatus = ZALNERO.TEOAE.TECommon.ScreenerStatus.NotAvailable;
            this.echoFFTBarViewLeft.Title = "TE response4";
            this.echoFFTBarViewLeft.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.echoFFTBarViewLeft.ViewType = ZALNERO.TEOAE.TECommon.EchoViewType.AdvancedBandView;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.teChartFFTResponceLeft);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.DropShadow = true;
            this.panel2.Name = "panel2";
            this.panel2.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // teChartFFTResponceLeft
            // 
            this.teChartFFTResponceLeft.BackColor = System.Drawing.Color.White;
            this.teChartFFTResponceLeft.CanZoom = false;
            this.teChartFFTResponceLeft.ChartType = ZALNERO.TEOAE.TETestUIPrint.UI.TEChartType.FFTResponse;
            this.teChartFFTResponceLeft.ContextMenuStrip = this.contextMenuStrip1;
            this.teChartFFTResponceLeft.CurvesInFront = false;
            this.teChartFFTResponceLeft.CustomMargin = new System.Windows.Forms.Padding(-1, 78, 62, 20);
            resources.ApplyResources(this.teChartFFTResponceLeft, "teChartFFTResponceLeft");
            this.teChartFFTResponceLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartFFTResponceLeft.ForceGdiDrawing = false;
            this.teChartFFTResponceLeft.GrayLeftSide = true;
            this.teChartFFTResponceLeft.GrayRightSide = true;
            this.teChartFFTResponceLeft.IsPrint = false;
            this.teChartFFTResponceLeft.IsSelectedEar = true;
            this.teChartFFTResponceLeft.LockMarkerToMouse = null;
            this.teChartFFTResponceLeft.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartFFTResponceLeft.Name = "teChartFFTResponceLeft";
            this.teChartFFTResponceLeft.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.Male;
            this.teChartFFTResponceLeft.RenderForPrint = false;
            this.teChartFFTResponceLeft.ShowCoordinateSystems = true;
            this.teChartFFTResponceLeft.ShowGridLines = true;
            this.teChartFFTResponceLeft.ShowTitlePicture = true;
            this.teChartFFTResponceLeft.ShowVertical = true;
            this.teChartFFTResponceLeft.TitleText = "TE response2";
            this.teChartFFTResponceLeft.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(157)))));
            this.teChartFFTResponceLeft.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.teChartFFTResponceLeft.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartFFTResponceLeft.VerticalLine = 3D;
            this.teChartFFTResponceLeft.XAxisHighlightMax = 12D;
            this.teChartFFTResponceLeft.XAxisHighlightMin = 4D;
            this.teChartFFTResponceLeft.ZoomAble = false;
            // 
            // EchoView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanelEchoView);
            this.Name = "EchoView";
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanelEchoView.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelEchoView;
        private ZALNERO.TEOAE.TETestUIPrint.UI.EchoFFTBarView echoFFTBarViewRight;
        private ZALNERO.TEOAE.TETestUIPrint.UI.EchoFFTBarView echoFFTBarViewLeft;
        private ZALNERO.Common.UI.Panel panel3;
        private ZALNERO.Common.UI.Panel panel2;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.Panel panel4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClinical;
        private System.Windows.Forms.ToolStripMenuItem toolStripViews;
        private System.Windows.Forms.ToolStripMenuItem OriginalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _1OctToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _2OctToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _3OctToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _6OctToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _12OctToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ExtendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem maleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem femaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newbornToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripUpperPctMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripUpper99MenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripLowerPctMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripUpper95MenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripUpper90MenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripUpperNoneMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripLower1MenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripLower5MenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripLower10MenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripLowerNoneMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FftNewToolStripMenuItem;
        private ZALNERO.TEOAE.TETestUIPrint.UI.TEChart teChartFFTResponceRight;
        private ZALNERO.TEOAE.TETestUIPrint.UI.TEChart teChartFFTResponceLeft;
    }
}
