namespace ZALNERO.TEOAE.UI.TETestUI
{
    partial class ProbeView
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProbeView));
            this.tableLayoutPanelProbeView = new ZALNERO.Common.UI.TableLayoutPanel();
            this.panel4 = new ZALNERO.Common.UI.Panel();
            this.shadedChartProbeLeft = new ZALNERO.TEOAE.TETestUIPrint.UI.TEChart();
            this.panelClickLeft = new ZALNERO.Common.UI.Panel();
            this.teChartClickLeft = new ZALNERO.TEOAE.TETestUIPrint.UI.TEChart();
            this.panel2 = new ZALNERO.Common.UI.Panel();
            this.shadedChartProbeRight = new ZALNERO.TEOAE.TETestUIPrint.UI.TEChart();
            this.panelClickRight = new ZALNERO.Common.UI.Panel();
            this.teChartClickRight = new ZALNERO.TEOAE.TETestUIPrint.UI.TEChart();
            this.panelWaveformRight = new ZALNERO.Common.UI.Panel();
            this.teChartClickResponceRight = new ZALNERO.TEOAE.TETestUIPrint.UI.TEChart();
            this.panelWaveformleft = new ZALNERO.Common.UI.Panel();
            this.teChartClickResponceLeft = new ZALNERO.TEOAE.TETestUIPrint.UI.TEChart();
            this.contextmenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItemBuffer = new System.Windows.Forms.MenuItem();
            this.menuItemNoise = new System.Windows.Forms.MenuItem();
            this.menuItemAverage = new System.Windows.Forms.MenuItem();
            this.tableLayoutPanelProbeView.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelClickLeft.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelClickRight.SuspendLayout();
            this.panelWaveformRight.SuspendLayout();
            this.panelWaveformleft.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelProbeView
            // 
            resources.ApplyResources(this.tableLayoutPanelProbeView, "tableLayoutPanelProbeView");
            this.tableLayoutPanelProbeView.Controls.Add(this.panel4, 3, 0);
            this.tableLayoutPanelProbeView.Controls.Add(this.panelClickLeft, 2, 0);
            this.tableLayoutPanelProbeView.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanelProbeView.Controls.Add(this.panelClickRight, 0, 0);
            this.tableLayoutPanelProbeView.Controls.Add(this.panelWaveformRight, 0, 1);
            this.tableLayoutPanelProbeView.Controls.Add(this.panelWaveformleft, 2, 1);
            this.tableLayoutPanelProbeView.Name = "tableLayoutPanelProbeView";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.shadedChartProbeLeft);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.DropShadow = true;
            this.panel4.Name = "panel4";
            this.panel4.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // shadedChartProbeLeft
            // 
            this.shadedChartProbeLeft.BackColor = System.Drawing.Color.White;
            this.shadedChartProbeLeft.ChartType = ZALNERO.TEOAE.TETestUIPrint.UI.TEChartType.ProbeCheck;
            this.shadedChartProbeLeft.CurvesInFront = false;
            this.shadedChartProbeLeft.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 62, 20);
            resources.ApplyResources(this.shadedChartProbeLeft, "shadedChartProbeLeft");
            this.shadedChartProbeLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.shadedChartProbeLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.shadedChartProbeLeft.ForceGdiDrawing = false;
            this.shadedChartProbeLeft.GrayLeftSide = false;
            this.shadedChartProbeLeft.GrayRightSide = false;
            this.shadedChartProbeLeft.IsPrint = false;
            this.shadedChartProbeLeft.IsSelectedEar = true;
            this.shadedChartProbeLeft.LockMarkerToMouse = null;
            this.shadedChartProbeLeft.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.shadedChartProbeLeft.Name = "shadedChartProbeLeft";
            this.shadedChartProbeLeft.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.shadedChartProbeLeft.RenderForPrint = false;
            this.shadedChartProbeLeft.ShowCoordinateSystems = true;
            this.shadedChartProbeLeft.ShowGridLines = true;
            this.shadedChartProbeLeft.ShowTitlePicture = false;
            this.shadedChartProbeLeft.ShowVertical = false;
            this.shadedChartProbeLeft.TitleText = "Probe check5";
            this.shadedChartProbeLeft.TitleTextColor = System.Drawing.Color.FromArgb(0, 89, 157);
            this.shadedChartProbeLeft.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.shadedChartProbeLeft.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.shadedChartProbeLeft.VerticalLine = 0D;
            this.shadedChartProbeLeft.XAxisHighlightMax = 0D;
            this.shadedChartProbeLeft.XAxisHighlightMin = 0D;
            this.shadedChartProbeLeft.ZoomAble = false;
            // 
            // panelClickLeft
            // 
            this.panelClickLeft.BackColor = System.Drawing.Color.White;
            this.panelClickLeft.Controls.Add(this.teChartClickLeft);
            resources.ApplyResources(this.panelClickLeft, "panelClickLeft");
            this.panelClickLeft.DropShadow = true;
            this.panelClickLeft.Name = "panelClickLeft";
            this.panelClickLeft.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // teChartClickLeft
            // 
            this.teChartClickLeft.BackColor = System.Drawing.Color.White;
            this.teChartClickLeft.ChartType = ZALNERO.TEOAE.TETestUIPrint.UI.TEChartType.Stimulus;
            this.teChartClickLeft.CurvesInFront = false;
            this.teChartClickLeft.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 35, 20);
            resources.ApplyResources(this.teChartClickLeft, "teChartClickLeft");
            this.teChartClickLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartClickLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartClickLeft.ForceGdiDrawing = false;
            this.teChartClickLeft.GrayLeftSide = false;
            this.teChartClickLeft.GrayRightSide = false;
            this.teChartClickLeft.IsPrint = false;
            this.teChartClickLeft.IsSelectedEar = true;
            this.teChartClickLeft.LockMarkerToMouse = null;
            this.teChartClickLeft.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartClickLeft.Name = "teChartClickLeft";
            this.teChartClickLeft.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.teChartClickLeft.RenderForPrint = false;
            this.teChartClickLeft.ShowCoordinateSystems = true;
            this.teChartClickLeft.ShowGridLines = true;
            this.teChartClickLeft.ShowTitlePicture = false;
            this.teChartClickLeft.ShowVertical = true;
            this.teChartClickLeft.TitleText = "Stimulus4";
            this.teChartClickLeft.TitleTextColor = System.Drawing.Color.FromArgb(0, 89, 157);
            this.teChartClickLeft.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.teChartClickLeft.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartClickLeft.VerticalLine = 3D;
            this.teChartClickLeft.XAxisHighlightMax = 0D;
            this.teChartClickLeft.XAxisHighlightMin = 0D;
            this.teChartClickLeft.ZoomAble = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.shadedChartProbeRight);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.DropShadow = true;
            this.panel2.Name = "panel2";
            this.panel2.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // shadedChartProbeRight
            // 
            this.shadedChartProbeRight.BackColor = System.Drawing.Color.White;
            this.shadedChartProbeRight.ChartType = ZALNERO.TEOAE.TETestUIPrint.UI.TEChartType.ProbeCheck;
            this.shadedChartProbeRight.CurvesInFront = false;
            this.shadedChartProbeRight.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 62, 20);
            resources.ApplyResources(this.shadedChartProbeRight, "shadedChartProbeRight");
            this.shadedChartProbeRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.shadedChartProbeRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.shadedChartProbeRight.ForceGdiDrawing = false;
            this.shadedChartProbeRight.GrayLeftSide = false;
            this.shadedChartProbeRight.GrayRightSide = false;
            this.shadedChartProbeRight.IsPrint = false;
            this.shadedChartProbeRight.IsSelectedEar = true;
            this.shadedChartProbeRight.LockMarkerToMouse = null;
            this.shadedChartProbeRight.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.shadedChartProbeRight.Name = "shadedChartProbeRight";
            this.shadedChartProbeRight.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.shadedChartProbeRight.RenderForPrint = false;
            this.shadedChartProbeRight.ShowCoordinateSystems = true;
            this.shadedChartProbeRight.ShowGridLines = true;
            this.shadedChartProbeRight.ShowTitlePicture = false;
            this.shadedChartProbeRight.ShowVertical = false;
            this.shadedChartProbeRight.TitleText = "Probe check2";
            this.shadedChartProbeRight.TitleTextColor = System.Drawing.Color.FromArgb(174, 27, 27);
            this.shadedChartProbeRight.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.shadedChartProbeRight.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.shadedChartProbeRight.VerticalLine = 0D;
            this.shadedChartProbeRight.XAxisHighlightMax = 0D;
            this.shadedChartProbeRight.XAxisHighlightMin = 0D;
            this.shadedChartProbeRight.ZoomAble = false;
            // 
            // panelClickRight
            // 
            this.panelClickRight.BackColor = System.Drawing.Color.White;
            this.panelClickRight.Controls.Add(this.teChartClickRight);
            resources.ApplyResources(this.panelClickRight, "panelClickRight");
            this.panelClickRight.DropShadow = true;
            this.panelClickRight.Name = "panelClickRight";
            this.panelClickRight.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // teChartClickRight
            // 
            this.teChartClickRight.BackColor = System.Drawing.Color.White;
            this.teChartClickRight.ChartType = ZALNERO.TEOAE.TETestUIPrint.UI.TEChartType.Stimulus;
            this.teChartClickRight.CurvesInFront = false;
            this.teChartClickRight.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 35, 20);
            resources.ApplyResources(this.teChartClickRight, "teChartClickRight");
            this.teChartClickRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartClickRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartClickRight.ForceGdiDrawing = false;
            this.teChartClickRight.GrayLeftSide = false;
            this.teChartClickRight.GrayRightSide = false;
            this.teChartClickRight.IsPrint = false;
            this.teChartClickRight.IsSelectedEar = true;
            this.teChartClickRight.LockMarkerToMouse = null;
            this.teChartClickRight.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartClickRight.Name = "teChartClickRight";
            this.teChartClickRight.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.teChartClickRight.RenderForPrint = false;
            this.teChartClickRight.ShowCoordinateSystems = true;
            this.teChartClickRight.ShowGridLines = true;
            this.teChartClickRight.ShowTitlePicture = false;
            this.teChartClickRight.ShowVertical = true;
            this.teChartClickRight.TitleText = "Stimulus1";
            this.teChartClickRight.TitleTextColor = System.Drawing.Color.FromArgb(174, 27, 27);
            this.teChartClickRight.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.teChartClickRight.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartClickRight.VerticalLine = 3D;
            this.teChartClickRight.XAxisHighlightMax = 0D;
            this.teChartClickRight.XAxisHighlightMin = 0D;
            this.teChartClickRight.ZoomAble = true;
            // 
            // panelWaveformRight
            // 
            this.panelWaveformRight.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelProbeView.SetColumnSpan(this.panelWaveformRight, 2);
            this.panelWaveformRight.Controls.Add(this.teChartClickResponceRight);
            resources.ApplyResources(this.panelWaveformRight, "panelWaveformRight");
            this.panelWaveformRight.DropShadow = true;
            this.panelWaveformRight.Name = "panelWaveformRight";
            this.panelWaveformRight.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // teChartClickResponceRight
            // 
            this.teChartClickResponceRight.BackColor = System.Drawing.Color.White;
            this.teChartClickResponceRight.ChartType = ZALNERO.TEOAE.TETestUIPrint.UI.TEChartType.Response;
            this.teChartClickResponceRight.CurvesInFront = false;
            this.teChartClickResponceRight.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 62, 20);
            resources.ApplyResources(this.teChartClickResponceRight, "teChartClickResponceRight");
            this.teChartClickResponceRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartClickResponceRight.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartClickResponceRight.ForceGdiDrawing = false;
            this.teChartClickResponceRight.GrayLeftSide = true;
            this.teChartClickResponceRight.GrayRightSide = true;
            this.teChartClickResponceRight.IsPrint = false;
            this.teChartClickResponceRight.IsSelectedEar = true;
            this.teChartClickResponceRight.LockMarkerToMouse = null;
            this.teChartClickResponceRight.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartClickResponceRight.Name = "teChartClickResponceRight";
            this.teChartClickResponceRight.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.teChartClickResponceRight.RenderForPrint = false;
            this.teChartClickResponceRight.ShowCoordinateSystems = true;
            this.teChartClickResponceRight.ShowGridLines = true;
            this.teChartClickResponceRight.ShowTitlePicture = false;
            this.teChartClickResponceRight.ShowVertical = false;
            this.teChartClickResponceRight.TitleText = "Response waveform3";
            this.teChartClickResponceRight.TitleTextColor = System.Drawing.Color.FromArgb(174, 27, 27);
            this.teChartClickResponceRight.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.teChartClickResponceRight.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartClickResponceRight.VerticalLine = 0D;
            this.teChartClickResponceRight.XAxisHighlightMax = 12D;
            this.teChartClickResponceRight.XAxisHighlightMin = 4D;
            this.teChartClickResponceRight.ZoomAble = true;
            // 
            // panelWaveformleft
            // 
            this.panelWaveformleft.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelProbeView.SetColumnSpan(this.panelWaveformleft, 2);
            this.panelWaveformleft.Controls.Add(this.teChartClickResponceLeft);
            resources.ApplyResources(this.panelWaveformleft, "panelWaveformleft");
            this.panelWaveformleft.DropShadow = true;
            this.panelWaveformleft.Name = "panelWaveformleft";
            this.panelWaveformleft.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // teChartClickResponceLeft
            // 
            this.teChartClickResponceLeft.BackColor = System.Drawing.Color.White;
            this.teChartClickResponceLeft.ChartType = ZALNERO.TEOAE.TETestUIPrint.UI.TEChartType.Response;
            this.teChartClickResponceLeft.CurvesInFront = false;
            this.teChartClickResponceLeft.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 62, 20);
            resources.ApplyResources(this.teChartClickResponceLeft, "teChartClickResponceLeft");
            this.teChartClickResponceLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartClickResponceLeft.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartClickResponceLeft.ForceGdiDrawing = false;
            this.teChartClickResponceLeft.GrayLeftSide = true;
            this.teChartClickResponceLeft.GrayRightSide = true;
            this.teChartClickResponceLeft.IsPrint = false;
            this.teChartClickResponceLeft.IsSelectedEar = true;
            this.teChartClickResponceLeft.LockMarkerToMouse = null;
            this.teChartClickResponceLeft.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartClickResponceLeft.Name = "teChartClickResponceLeft";
            this.teChartClickResponceLeft.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.teChartClickResponceLeft.RenderForPrint = false;
            this.teChartClickResponceLeft.ShowCoordinateSystems = true;
            this.teChartClickResponceLeft.ShowGridLines = true;
            this.teChartClickResponceLeft.ShowTitlePicture = false;
            this.teChartClickResponceLeft.ShowVertical = false;
            this.teChartClickResponceLeft.TitleText = "Response waveform7";
            this.teChartClickResponceLeft.TitleTextColor = System.Drawing.Color.FromArgb(0, 89, 157);
            this.teChartClickResponceLeft.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.teChartClickResponceLeft.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.None;
            this.teChartClickResponceLeft.VerticalLine = 0D;
            this.teChartClickResponceLeft.XAxisHighlightMax = 12D;
            this.teChartClickResponceLeft.XAxisHighlightMin = 4D;
            this.teChartClickResponceLeft.ZoomAble = true;
            // 
            // contextmenu1
            // 
            this.contextmenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemBuffer,
            this.menuItemNoise,
            this.menuItemAverage});
            // 
            // menuItemBuffer
            // 
            this.menuItemBuffer.Index = 0;
            this.menuItemBuffer.RadioCheck = true;
            resources.ApplyResources(this.menuItemBuffer, "menuItemBuffer");
            this.menuItemBuffer.Click += new System.EventHandler(this.bufferMenuItem_Click);
            // 
            // menuItemNoise
            // 
            this.menuItemNoise.Index = 1;
            this.menuItemNoise.RadioCheck = true;
            resources.ApplyResources(this.menuItemNoise, "menuItemNoise");
            this.menuItemNoise.Click += new System.EventHandler(this.noiseMenuitem_Click);
            // 
            // menuItemAverage
            // 
            this.menuItemAverage.Index = 2;
            this.menuItemAverage.RadioCheck = true;
            resources.ApplyResources(this.menuItemAverage, "menuItemAverage");
            this.menuItemAverage.Click += new System.EventHandler(this.AverageMenuitem_Click);
            // 
            // ProbeView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanelProbeView);
            this.Name = "ProbeView";
            this.Resize += new System.EventHandler(this.ProbeView_Resize);
            this.tableLayoutPanelProbeView.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelClickLeft.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelClickRight.ResumeLayout(false);
            this.panelWaveformRight.ResumeLayout(false);
            this.panelWaveformleft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelProbeView;
        private ZALNERO.TEOAE.TETestUIPrint.UI.TEChart shadedChartProbeRight;
        private ZALNERO.TEOAE.TETestUIPrint.UI.TEChart shadedChartProbeLeft;
        private ZALNERO.TEOAE.TETestUIPrint.UI.TEChart teChartClickRight;
        private ZALNERO.TEOAE.TETestUIPrint.UI.TEChart teChartClickLeft;
        private ZALNERO.TEOAE.TETestUIPrint.UI.TEChart teChartClickResponceRight;
        private ZALNERO.TEOAE.TETestUIPrint.UI.TEChart teChartClickResponceLeft;
        private ZALNERO.Common.UI.Panel panelClickRight;
        private ZALNERO.Common.UI.Panel panel4;
        private ZALNERO.Common.UI.Panel panelClickLeft;
        private ZALNERO.Common.UI.Panel panel2;
        private ZALNERO.Common.UI.Panel panelWaveformRight;
        private ZALNERO.Common.UI.Panel panelWaveformleft;
        private System.Windows.Forms.ContextMenu contextmenu1;
        private System.Windows.Forms.MenuItem menuItemNoise;
        private System.Windows.Forms.MenuItem menuItemAverage;
        private System.Windows.Forms.MenuItem menuItemBuffer;
    }
}
