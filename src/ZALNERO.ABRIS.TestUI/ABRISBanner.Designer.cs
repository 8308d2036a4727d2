using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.ABRIS.TestUI
{
    public partial class ABRISBanner
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chartEEGLeft = new ZALNERO.Common.IaGraph.Chart();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.panelLeftGraph = new ZALNERO.Common.UI.Panel();
            this.labelGainLeftGraph = new ZALNERO.Common.UI.Label();
            this.gainLeftGraph = new CenterButton();
            this.labelLeftGraphTitel = new ZALNERO.Common.UI.Label();
            this.panelRightVU = new ZALNERO.Common.UI.Panel();
            this.labelGainRightVU = new ZALNERO.Common.UI.Label();
            this.gainRightVU = new CenterButton();
            this.labelRightVUTitel = new ZALNERO.Common.UI.Label();
            this.vuMeterRight = new VuMeter();
            this.panelLeftVU = new ZALNERO.Common.UI.Panel();
            this.labelGainLeftVU = new ZALNERO.Common.UI.Label();
            this.gainLeftVU = new CenterButton();
            this.labelLeftVUTitel = new ZALNERO.Common.UI.Label();
            this.vuMeterLeft = new VuMeter();
            this.panelRightGraph = new ZALNERO.Common.UI.Panel();
            this.labelGainRightGraph = new ZALNERO.Common.UI.Label();
            this.gainRightGraph = new CenterButton();
            this.labelRightGraphTitel = new ZALNERO.Common.UI.Label();
            this.chartEEGRight = new ZALNERO.Common.IaGraph.Chart();
            this.blackDisplay1 = new BlackDisplay();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelLeftGraph.SuspendLayout();
            this.panelRightVU.SuspendLayout();
            this.panelLeftVU.SuspendLayout();
            this.panelRightGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartEEGLeft
            // 
            this.chartEEGLeft.BackColor = Color.White;
            this.chartEEGLeft.CurvesInFront = false;
            this.chartEEGLeft.CustomMargin = new Padding(-1);
            this.chartEEGLeft.EarSide = EarSide.RightEar;
            this.chartEEGLeft.ForceGdiDrawing = true;
            this.chartEEGLeft.Location = new Point(14, 14);
            this.chartEEGLeft.LockMarkerToMouse = null;
            this.chartEEGLeft.Margin = new Padding(0);
            this.chartEEGLeft.Name = "chartEEGLeft";
            this.chartEEGLeft.ShowCoordinateSystems = true;
            this.chartEEGLeft.ShowGridLines = true;
            this.chartEEGLeft.Size = new Size(118, 79);
            this.chartEEGLeft.TabIndex = 11;
            this.chartEEGLeft.TitleText = "";
            this.chartEEGLeft.TitleTextColor = Color.Black;
            this.chartEEGLeft.TitleTextFont = new Font("Microsoft Sans Serif", 14F);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 182F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 182F));
            this.tableLayoutPanel1.Controls.Add(this.panelLeftGraph, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelRightVU, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelLeftVU, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelRightGraph, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.blackDisplay1, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(760, 268);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // panelLeftGraph
            // 
            this.panelLeftGraph.BackColor = Color.White;
            this.panelLeftGraph.Controls.Add(this.labelGainLeftGraph);
            this.panelLeftGraph.Controls.Add(this.gainLeftGraph);
            this.panelLeftGraph.Controls.Add(this.labelLeftGraphTitel);
            this.panelLeftGraph.Controls.Add(this.chartEEGLeft);
            this.panelLeftGraph.Dock = DockStyle.Fill;
            this.panelLeftGraph.Location = new Point(581, 137);
            this.panelLeftGraph.Name = "panelLeftGraph";
            this.panelLeftGraph.Padding = new Padding(3);
            this.panelLeftGraph.Size = new Size(176, 128);
            this.panelLeftGraph.TabIndex = 12;
            // 
            // labelGainLeftGraph
            // 
            this.labelGainLeftGraph.AutoSize = true;
            this.labelGainLeftGraph.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelGainLeftGraph.BorderWidth = 1F;
            this.labelGainLeftGraph.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.labelGainLeftGraph.ForeColor = Color.Black;
            this.labelGainLeftGraph.ImeMode = ImeMode.NoControl;
            this.labelGainLeftGraph.Location = new Point(48, 96);
            this.labelGainLeftGraph.Name = "labelGainLeftGraph";
            this.labelGainLeftGraph.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Normal;
            this.labelGainLeftGraph.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGainLeftGraph.Size = new Size(43, 13);
            this.labelGainLeftGraph.SubIndicatorItem01 = true;
            this.labelGainLeftGraph.SubText = "";
            this.labelGainLeftGraph.SubTextColor = Color.DarkGray;
            this.labelGainLeftGraph.TabIndex = 29;
            this.labelGainLeftGraph.Text = "± 40 µV";
            // 
            // gainLeftGraph
            // 
            this.gainLeftGraph.BackColor = Color.Transparent;
            this.gainLeftGraph.CausesValidation = false;
            this.gainLeftGraph.Enabled = false;
            this.gainLeftGraph.Location = new Point(0, 82);
            this.gainLeftGraph.Margin = new Padding(0);
            this.gainLeftGraph.Name = "gainLeftGraph";
            this.gainLeftGraph.Size = new Size(45, 30);
            this.gainLeftGraph.TabIndex = 28;
            this.gainLeftGraph.TabStop = false;
            this.gainLeftGraph.Text = "StoreButton";
            this.gainLeftGraph.ButtonLeftClick += new MouseEventHandler(this.gainLeftGraph_ButtonLeftClick);
            this.gainLeftGraph.ButtonRightClick += new MouseEventHandler(this.gainLeftGraph_ButtonRightClick);
            // 
            // labelLeftGraphTitel
            // 
            this.labelLeftGraphTitel.AutoSize = true;
            this.labelLeftGraphTitel.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelLeftGraphTitel.BorderWidth = 1F;
            this.labelLeftGraphTitel.Font = new Font("Tahoma", 15F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.labelLeftGraphTitel.ForeColor = Color.Black;
            this.labelLeftGraphTitel.ImeMode = ImeMode.NoControl;
            this.labelLeftGraphTitel.Location = new Point(72, 4);
            this.labelLeftGraphTitel.Name = "labelLeftGraphTitel";
            this.labelLeftGraphTitel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Normal;
            this.labelLeftGraphTitel.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelLeftGraphTitel.Size = new Size(36, 19);
            this.labelLeftGraphTitel.SubIndicatorItem01 = true;
            this.labelLeftGraphTitel.SubText = "";
            this.labelLeftGraphTitel.SubTextColor = Color.DarkGray;
            this.labelLeftGraphTitel.TabIndex = 12;
            this.labelLeftGraphTitel.Text = "EEG";
            // 
            // panelRightVU
            // 
            this.panelRightVU.Controls.Add(this.labelGainRightVU);
            this.panelRightVU.Controls.Add(this.gainRightVU);
            this.panelRightVU.Controls.Add(this.labelRightVUTitel);
            this.panelRightVU.Controls.Add(this.vuMeterRight);
            this.panelRightVU.Dock = DockStyle.Fill;
            this.panelRightVU.Location = new Point(3, 3);
            this.panelRightVU.Name = "panelRightVU";
            this.panelRightVU.Size = new Size(176, 128);
            this.panelRightVU.TabIndex = 7;
            // 
            // labelGainRightVU
            // 
            this.labelGainRightVU.AutoSize = true;
            this.labelGainRightVU.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelGainRightVU.BorderWidth = 1F;
            this.labelGainRightVU.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.labelGainRightVU.ForeColor = Color.Black;
            this.labelGainRightVU.ImeMode = ImeMode.NoControl;
            this.labelGainRightVU.Location = new Point(48, 96);
            this.labelGainRightVU.Name = "labelGainRightVU";
            this.labelGainRightVU.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Normal;
            this.labelGainRightVU.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGainRightVU.Size = new Size(43, 13);
            this.labelGainRightVU.SubIndicatorItem01 = true;
            this.labelGainRightVU.SubText = "";
            this.labelGainRightVU.SubTextColor = Color.DarkGray;
            this.labelGainRightVU.TabIndex = 31;
            this.labelGainRightVU.Text = "± 40 µV";
            // 
            // gainRightVU
            // 
            this.gainRightVU.BackColor = Color.Transparent;
            this.gainRightVU.Enabled = false;
            this.gainRightVU.Location = new Point(0, 82);
            this.gainRightVU.Margin = new Padding(0);
            this.gainRightVU.Name = "gainRightVU";
            this.gainRightVU.Size = new Size(45, 30);
            this.gainRightVU.TabIndex = 30;
            this.gainRightVU.TabStop = false;
            this.gainRightVU.Text = "StoreButton";
            this.gainRightVU.ButtonLeftClick += new MouseEventHandler(this.gainRightVU_ButtonLeftClick);
            this.gainRightVU.ButtonRightClick += new MouseEventHandler(this.gainRightVU_ButtonRightClick);
            // 
            // labelRightVUTitel
            // 
            this.labelRightVUTitel.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelRightVUTitel.BorderWidth = 1F;
            this.labelRightVUTitel.Dock = DockStyle.Top;
            this.labelRightVUTitel.Font = new Font("Tahoma", 15F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.labelRightVUTitel.ForeColor = Color.Black;
            this.labelRightVUTitel.ImeMode = ImeMode.NoControl;
            this.labelRightVUTitel.Location = new Point(0, 0);
            this.labelRightVUTitel.Name = "labelRightVUTitel";
            this.labelRightVUTitel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Normal;
            this.labelRightVUTitel.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelRightVUTitel.Size = new Size(176, 19);
            this.labelRightVUTitel.SubIndicatorItem01 = true;
            this.labelRightVUTitel.SubText = "";
            this.labelRightVUTitel.SubTextColor = Color.DarkGray;
            this.labelRightVUTitel.TabIndex = 12;
            this.labelRightVUTitel.Text = "Patient noise";
            this.labelRightVUTitel.TextAlign = ContentAlignment.TopCenter;
            // 
            // vuMeterRight
            // 
            this.vuMeterRight.AnalogMeter = false;
            this.vuMeterRight.BackColor = Color.Transparent;
            this.vuMeterRight.DialBackground = Color.Transparent;
            this.vuMeterRight.DialTextNegative = Color.Red;
            this.vuMeterRight.DialTextPositive = Color.Black;
            this.vuMeterRight.DialTextZero = Color.DarkGreen;
            this.vuMeterRight.Led1ColorOff = Color.FromArgb(104, 146, 164);
            this.vuMeterRight.Led1ColorOn = Color.FromArgb(0, 98, 109);
            this.vuMeterRight.Led1Count = 21;
            this.vuMeterRight.Led2ColorOff = Color.Black;
            this.vuMeterRight.Led2ColorOn = Color.Black;
            this.vuMeterRight.Led2Count = 1;
            this.vuMeterRight.Led3ColorOff = Color.FromArgb(177, 199, 208);
            this.vuMeterRight.Led3ColorOn = Color.Orange;
            this.vuMeterRight.Led3Count = 11;
            this.vuMeterRight.LedSize = new Size(4, 50);
            this.vuMeterRight.LedSpace = 1;
            this.vuMeterRight.Level = 0;
            this.vuMeterRight.LevelMax = 33000;
            this.vuMeterRight.Location = new Point(5, 16);
            this.vuMeterRight.MeterScale = MeterScale.Analog;
            this.vuMeterRight.Name = "vuMeterRight";
            this.vuMeterRight.NeedleColor = Color.Black;
            this.vuMeterRight.PeakHold = true;
            this.vuMeterRight.Peakms = 1000;
            this.vuMeterRight.PeakNeedleColor = Color.Red;
            this.vuMeterRight.ShowDialOnly = true;
            this.vuMeterRight.ShowLedPeak = true;
            this.vuMeterRight.ShowTextInDial = false;
            this.vuMeterRight.Size = new Size(166, 52);
            this.vuMeterRight.TabIndex = 11;
            this.vuMeterRight.TextInDial = new string[] { "-40", "-20", "-10", "-5", "0", "+6" };
            this.vuMeterRight.UseLedLight = false;
            this.vuMeterRight.VerticalBar = false;
            this.vuMeterRight.VuText = "EEG";
            // 
            // panelLeftVU
            // 
            this.panelLeftVU.Controls.Add(this.labelGainLeftVU);
            this.panelLeftVU.Controls.Add(this.gainLeftVU);
            this.panelLeftVU.Controls.Add(this.labelLeftVUTitel);
            this.panelLeftVU.Controls.Add(this.vuMeterLeft);
            this.panelLeftVU.Dock = DockStyle.Fill;
            this.panelLeftVU.Location = new Point(581, 3);
            this.panelLeftVU.Name = "panelLeftVU";
            this.panelLeftVU.Size = new Size(176, 128);
            this.panelLeftVU.TabIndex = 6;
            // 
            // labelGainLeftVU
            // 
            this.labelGainLeftVU.AutoSize = true;
            this.labelGainLeftVU.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelGainLeftVU.BorderWidth = 1F;
            this.labelGainLeftVU.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.labelGainLeftVU.ForeColor = Color.Black;
            this.labelGainLeftVU.ImeMode = ImeMode.NoControl;
            this.labelGainLeftVU.Location = new Point(48, 96);
            this.labelGainLeftVU.Name = "labelGainLeftVU";
            this.labelGainLeftVU.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Normal;
            this.labelGainLeftVU.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGainLeftVU.Size = new Size(43, 13);
            this.labelGainLeftVU.SubIndicatorItem01 = true;
            this.labelGainLeftVU.SubText = "";
            this.labelGainLeftVU.SubTextColor = Color.DarkGray;
            this.labelGainLeftVU.TabIndex = 31;
            this.labelGainLeftVU.Text = "± 40 µV";
            // 
            // gainLeftVU
            // 
            this.gainLeftVU.BackColor = Color.Transparent;
            this.gainLeftVU.Enabled = false;
            this.gainLeftVU.Location = new Point(0, 82);
            this.gainLeftVU.Margin = new Padding(0);
            this.gainLeftVU.Name = "gainLeftVU";
            this.gainLeftVU.Size = new Size(45, 30);
            this.gainLeftVU.TabIndex = 30;
            this.gainLeftVU.TabStop = false;
            this.gainLeftVU.Text = "StoreButton";
            this.gainLeftVU.ButtonLeftClick += new MouseEventHandler(this.gainLeftVU_ButtonLeftClick);
            this.gainLeftVU.ButtonRightClick += new MouseEventHandler(this.gainLeftVU_ButtonRightClick);
            // 
            // labelLeftVUTitel
            // 
            this.labelLeftVUTitel.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelLeftVUTitel.BorderWidth = 1F;
            this.labelLeftVUTitel.Dock = DockStyle.Top;
            this.labelLeftVUTitel.Font = new Font("Tahoma", 15F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.labelLeftVUTitel.ForeColor = Color.Black;
            this.labelLeftVUTitel.ImeMode = ImeMode.NoControl;
            this.labelLeftVUTitel.Location = new Point(0, 0);
            this.labelLeftVUTitel.Name = "labelLeftVUTitel";
            this.labelLeftVUTitel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Normal;
            this.labelLeftVUTitel.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelLeftVUTitel.Size = new Size(176, 19);
            this.labelLeftVUTitel.SubIndicatorItem01 = true;
            this.labelLeftVUTitel.SubText = "";
            this.labelLeftVUTitel.SubTextColor = Color.DarkGray;
            this.labelLeftVUTitel.TabIndex = 11;
            this.labelLeftVUTitel.Text = ABRISCommon.Properties.Resources.LabelPatientNoise;
            this.labelLeftVUTitel.TextAlign = ContentAlignment.TopCenter;
            // 
            // vuMeterLeft
            // 
            this.vuMeterLeft.AnalogMeter = false;
            this.vuMeterLeft.BackColor = Color.Transparent;
            this.vuMeterLeft.DialBackground = Color.Transparent;
            this.vuMeterLeft.DialTextNegative = Color.Red;
            this.vuMeterLeft.DialTextPositive = Color.Black;
            this.vuMeterLeft.DialTextZero = Color.DarkGreen;
            this.vuMeterLeft.Led1ColorOff = Color.FromArgb(104, 146, 164);
            this.vuMeterLeft.Led1ColorOn = Color.FromArgb(0, 98, 109);
            this.vuMeterLeft.Led1Count = 21;
            this.vuMeterLeft.Led2ColorOff = Color.Black;
            this.vuMeterLeft.Led2ColorOn = Color.Black;
            this.vuMeterLeft.Led2Count = 1;
            this.vuMeterLeft.Led3ColorOff = Color.FromArgb(177, 199, 208);
            this.vuMeterLeft.Led3ColorOn = Color.Orange;
            this.vuMeterLeft.Led3Count = 11;
            this.vuMeterLeft.LedSize = new Size(4, 50);
            this.vuMeterLeft.LedSpace = 1;
            this.vuMeterLeft.Level = 0;
            this.vuMeterLeft.LevelMax = 33000;
            this.vuMeterLeft.Location = new Point(5, 16);
            this.vuMeterLeft.MeterScale = MeterScale.Analog;
            this.vuMeterLeft.Name = "vuMeterLeft";
            this.vuMeterLeft.NeedleColor = Color.Black;
            this.vuMeterLeft.PeakHold = true;
            this.vuMeterLeft.Peakms = 1000;
            this.vuMeterLeft.PeakNeedleColor = Color.Red;
            this.vuMeterLeft.ShowDialOnly = true;
            this.vuMeterLeft.ShowLedPeak = true;
            this.vuMeterLeft.ShowTextInDial = false;
            this.vuMeterLeft.Size = new Size(166, 52);
            this.vuMeterLeft.TabIndex = 10;
            this.vuMeterLeft.TextInDial = new string[] { "-40", "-20", "-10", "-5", "0", "+6" };
            this.vuMeterLeft.UseLedLight = false;
            this.vuMeterLeft.VerticalBar = false;
            this.vuMeterLeft.VuText = "EEG";
            // 
            // panelRightGraph
            // 
            this.panelRightGraph.BackColor = Color.White;
            this.panelRightGraph.Controls.Add(this.labelGainRightGraph);
            this.panelRightGraph.Controls.Add(this.gainRightGraph);
            this.panelRightGraph.Controls.Add(this.labelRightGraphTitel);
            this.panelRightGraph.Controls.Add(this.chartEEGRight);
            this.panelRightGraph.Dock = DockStyle.Fill;
            this.panelRightGraph.Location = new Point(3, 137);
            this.panelRightGraph.Name = "panelRightGraph";
            this.panelRightGraph.Size = new Size(176, 128);
            this.panelRightGraph.TabIndex = 13;
            // 
            // labelGainRightGraph
            // 
            this.labelGainRightGraph.AutoSize = true;
            this.labelGainRightGraph.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelGainRightGraph.BorderWidth = 1F;
            this.labelGainRightGraph.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.labelGainRightGraph.ForeColor = Color.Black;
            this.labelGainRightGraph.ImeMode = ImeMode.NoControl;
            this.labelGainRightGraph.Location = new Point(48, 96);
            this.labelGainRightGraph.Name = "labelGainRightGraph";
            this.labelGainRightGraph.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Normal;
            this.labelGainRightGraph.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGainRightGraph.Size = new Size(43, 13);
            this.labelGainRightGraph.SubIndicatorItem01 = true;
            this.labelGainRightGraph.SubText = "";
            this.labelGainRightGraph.SubTextColor = Color.DarkGray;
            this.labelGainRightGraph.TabIndex = 31;
            this.labelGainRightGraph.Text = "± 40 µV";
            // 
            // gainRightGraph
            // 
            this.gainRightGraph.BackColor = Color.Transparent;
            this.gainRightGraph.Enabled = false;
            this.gainRightGraph.Location = new Point(0, 82);
            this.gainRightGraph.Margin = new Padding(0);
            this.gainRightGraph.Name = "gainRightGraph";
            this.gainRightGraph.Size = new Size(45, 30);
            this.gainRightGraph.TabIndex = 30;
            this.gainRightGraph.TabStop = false;
            this.gainRightGraph.Text = "StoreButton";
            this.gainRightGraph.ButtonLeftClick += new MouseEventHandler(this.gainRightGraph_ButtonLeftClick);
            this.gainRightGraph.ButtonRightClick += new MouseEventHandler(this.gainRightGraph_ButtonRightClick);
            // 
            // labelRightGraphTitel
            // 
            this.labelRightGraphTitel.AutoSize = true;
            this.labelRightGraphTitel.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelRightGraphTitel.BorderWidth = 1F;
            this.labelRightGraphTitel.Font = new Font("Tahoma", 15F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.labelRightGraphTitel.ForeColor = Color.Black;
            this.labelRightGraphTitel.ImeMode = ImeMode.NoControl;
            this.labelRightGraphTitel.Location = new Point(61, 1);
            this.labelRightGraphTitel.Name = "labelRightGraphTitel";
            this.labelRightGraphTitel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Normal;
            this.labelRightGraphTitel.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelRightGraphTitel.Size = new Size(36, 19);
            this.labelRightGraphTitel.SubIndicatorItem01 = true;
            this.labelRightGraphTitel.SubText = "";
            this.labelRightGraphTitel.SubTextColor = Color.DarkGray;
            this.labelRightGraphTitel.TabIndex = 13;
            this.labelRightGraphTitel.Text = "EEG";
            // 
            // chartEEGRight
            // 
            this.chartEEGRight.BackColor = Color.White;
            this.chartEEGRight.CurvesInFront = true;
            this.chartEEGRight.CustomMargin = new Padding(-1);
            this.chartEEGRight.EarSide = EarSide.RightEar;
            this.chartEEGRight.ForceGdiDrawing = true;
            this.chartEEGRight.Location = new Point(32, 13);
            this.chartEEGRight.LockMarkerToMouse = null;
            this.chartEEGRight.Margin = new Padding(0);
            this.chartEEGRight.Name = "chartEEGRight";
            this.chartEEGRight.ShowCoordinateSystems = true;
            this.chartEEGRight.ShowGridLines = true;
            this.chartEEGRight.Size = new Size(111, 80);
            this.chartEEGRight.TabIndex = 9;
            this.chartEEGRight.TitleText = "";
            this.chartEEGRight.TitleTextColor = Color.Black;
            this.chartEEGRight.TitleTextFont = new Font("Microsoft Sans Serif", 14F);
            // 
            // blackDisplay1
            // 
            this.blackDisplay1.BackColor = Color.White;
            this.blackDisplay1.Dock = DockStyle.Fill;
            this.blackDisplay1.LeftTransducer = "BERAPhone";
            this.blackDisplay1.Location = new Point(185, 3);
            this.blackDisplay1.Margin = new Padding(3, 3, 3, 0);
            this.blackDisplay1.Name = "blackDisplay1";
            this.blackDisplay1.RightTransducer = "BERAPhone";
            this.blackDisplay1.Size = new Size(390, 131);
            this.blackDisplay1.TabIndex = 14;
            this.blackDisplay1.Text = "blackDisplay1";
            // 
            // ABRISBanner
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ABRISBanner";
            this.Size = new Size(760, 268);
            this.Paint += new PaintEventHandler(this.ABRISBanner_Paint);
            this.Resize += new EventHandler(this.ABRISBanner_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelLeftGraph.ResumeLayout(false);
            this.panelLeftGraph.PerformLayout();
            this.panelRightVU.ResumeLayout(false);
            this.panelRightVU.PerformLayout();
            this.panelLeftVU.ResumeLayout(false);
            this.panelLeftVU.PerformLayout();
            this.panelRightGraph.ResumeLayout(false);
            this.panelRightGraph.PerformLayout();
            this.ResumeLayout(false);
        }

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private VuMeter vuMeterLeft;
        private VuMeter vuMeterRight;
        private ZALNERO.Common.UI.Label labelLeftVUTitel;
        private ZALNERO.Common.UI.Label labelRightVUTitel;
        private ZALNERO.Common.UI.Label labelLeftGraphTitel;
        private ZALNERO.Common.UI.Label labelRightGraphTitel;
        private ZALNERO.Common.UI.Label labelGainLeftGraph;
        private ZALNERO.Common.UI.Label labelGainRightGraph;
        private ZALNERO.Common.UI.Label labelGainRightVU;
        private ZALNERO.Common.UI.Label labelGainLeftVU;
        private ZALNERO.Common.UI.Panel panelLeftVU;
        private ZALNERO.Common.UI.Panel panelRightVU;
        private ZALNERO.Common.UI.Panel panelLeftGraph;
        private ZALNERO.Common.UI.Panel panelRightGraph;
        private CenterButton gainLeftGraph;
        private CenterButton gainRightGraph;
        private CenterButton gainRightVU;
        private CenterButton gainLeftVU;
        private BlackDisplay blackDisplay1;
        private ZALNERO.Common.IaGraph.Chart chartEEGRight = new ZALNERO.Common.IaGraph.Chart();
        private ZALNERO.Common.IaGraph.Chart chartEEGLeft = new ZALNERO.Common.IaGraph.Chart();
    }
}
