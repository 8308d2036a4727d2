using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Dynamic;

using ZALNERO.Common.IaGraph;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpControls;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpCommon;
using ImpCommon.NormData;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpWideBandControls;
using ZALNERO.Common.CommonTools;

namespace ImpTestUI
{
    public partial class WideBandAbsorbanceControl
    {
        private IContainer components;
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandAbsorbanceControl));
            this.panelGraph1 = new ZALNERO.Common.UI.Panel();
            this.labelConditionName = new ZALNERO.Common.UI.Label();
            this.labelNorm5_95 = new ZALNERO.Common.UI.Label();
            this.labelNorm10_90 = new ZALNERO.Common.UI.Label();
            this.labelOverleayTestName = new ZALNERO.Common.UI.Label();
            this.labelTestName1 = new ZALNERO.Common.UI.Label();
            this.panelEar1 = new ZALNERO.Common.UI.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.normData1090ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normData595ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanelPredictor = new ZALNERO.Common.UI.TableLayoutPanel();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            this.panelGraph1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGraph1
            // 
            resources.ApplyResources(this.panelGraph1, "panelGraph1");
            this.panelGraph1.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.panelGraph1.Controls.Add(this.labelConditionName);
            this.panelGraph1.Controls.Add(this.labelNorm5_95);
            this.panelGraph1.Controls.Add(this.labelNorm10_90);
            this.panelGraph1.Controls.Add(this.labelOverleayTestName);
            this.panelGraph1.Controls.Add(this.labelTestName1);
            this.panelGraph1.Controls.Add(this.panelEar1);
            this.panelGraph1.DropShadow = true;
            this.panelGraph1.Name = "panelGraph1";
            this.panelGraph1.RoundCorners = ZALNERO.Common.UI.Corners.Top;
            // 
            // labelConditionName
            // 
            resources.ApplyResources(this.labelConditionName, "labelConditionName");
            this.labelConditionName.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelConditionName.BorderWidth = 1F;
            this.labelConditionName.Name = "labelConditionName";
            this.labelConditionName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelConditionName.SubIndicatorItem01 = true;
            this.labelConditionName.SubText = "";
            this.labelConditionName.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNorm5_95
            // 
            resources.ApplyResources(this.labelNorm5_95, "labelNorm5_95");
            this.labelNorm5_95.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelNorm5_95.BorderWidth = 1F;
            this.labelNorm5_95.Name = "labelNorm5_95";
            this.labelNorm5_95.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNorm5_95.SubIndicatorItem01 = true;
            this.labelNorm5_95.SubText = "";
            this.labelNorm5_95.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNorm10_90
            // 
            resources.ApplyResources(this.labelNorm10_90, "labelNorm10_90");
            this.labelNorm10_90.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelNorm10_90.BorderWidth = 1F;
            this.labelNorm10_90.Name = "labelNorm10_90";
            this.labelNorm10_90.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNorm10_90.SubIndicatorItem01 = true;
            this.labelNorm10_90.SubText = "";
            this.labelNorm10_90.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelOverleayTestName
            // 
            resources.ApplyResources(this.labelOverleayTestName, "labelOverleayTestName");
            this.labelOverleayTestName.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelOverleayTestName.BorderWidth = 1F;
            this.labelOverleayTestName.Name = "labelOverleayTestName";
            this.labelOverleayTestName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelOverleayTestName.SubIndicatorItem01 = true;
            this.labelOverleayTestName.SubText = "";
            this.labelOverleayTestName.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelTestName1
            // 
            resources.ApplyResources(this.labelTestName1, "labelTestName1");
            this.labelTestName1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTestName1.BorderWidth = 1F;
            this.labelTestName1.Name = "labelTestName1";
            this.labelTestName1.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
            this.labelTestName1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTestName1.SubIndicatorItem01 = true;
            this.labelTestName1.SubText = "";
            this.labelTestName1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // panelEar1
            // 
            resources.ApplyResources(this.panelEar1, "panelEar1");
            this.panelEar1.Name = "panelEar1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normData1090ToolStripMenuItem,
            this.normData595ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // normData1090ToolStripMenuItem
            // 
            this.normData1090ToolStripMenuItem.CheckOnClick = true;
            this.normData1090ToolStripMenuItem.Name = "normData1090ToolStripMenuItem";
            resources.ApplyResources(this.normData1090ToolStripMenuItem, "normData1090ToolStripMenuItem");
            this.normData1090ToolStripMenuItem.Click += new System.EventHandler(this.normData1090ToolStripMenuItem_Click);
            // 
            // normData595ToolStripMenuItem
            // 
            this.normData595ToolStripMenuItem.CheckOnClick = true;
            this.normData595ToolStripMenuItem.Name = "normData595ToolStripMenuItem";
            resources.ApplyResources(this.normData595ToolStripMenuItem, "normData595ToolStripMenuItem");
            this.normData595ToolStripMenuItem.Click += new System.EventHandler(this.normData595ToolStripMenuItem_Click);
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Click += new System.EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Click += new System.EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            this.showSelectedToolStripMenuItem.Click += new System.EventHandler(this.showSelectedToolStripMenuItem_Click);
            // 
            // tableLayoutPanelPredictor
            // 
            resources.ApplyResources(this.tableLayoutPanelPredictor, "tableLayoutPanelPredictor");
            this.tableLayoutPanelPredictor.Name = "tableLayoutPanelPredictor";
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // WideBandAbsorbanceControl
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.panelGraph1);
            this.Name = "WideBandAbsorbanceControl";
            this.Load += new System.EventHandler(this.WideBandAbsorbanceControl_Load);
            this.Resize += new System.EventHandler(this.WideBandAbsorbanceControl_Resize);
            this.panelGraph1.ResumeLayout(false);
            this.panelGraph1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
