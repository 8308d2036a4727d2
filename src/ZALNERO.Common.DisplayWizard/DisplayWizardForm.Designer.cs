namespace ZALNERO.Common.DisplayWizard
{
	partial class DisplayWizardForm
	{
		private System.ComponentModel.IContainer components = null;

		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
		private ZALNERO.Common.UI.Panel panel1;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private ZALNERO.Common.UI.TabControl tabControl1;
		private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
		private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
		private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
		private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
		private System.Windows.Forms.ToolStripContentPanel ContentPanel;
		private ZALNERO.Common.UI.Label labelDisplay;
		private ZALNERO.Common.UI.Label labelTest;
		private System.Windows.Forms.LinkLabel linkLabel8;
		private ZALNERO.Common.UI.CheckBox checkBox1;
		private ZALNERO.Common.UI.Button OK;
		private ZALNERO.Common.UI.Panel TestPanel;
		private ZALNERO.Common.UI.TableLayoutPanel TestLayoutPanel;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private ZALNERO.Common.UI.MenuGroupBox grouper1;
		private ZALNERO.Common.UI.CheckBox checkBoxRunCombined;
		private ZALNERO.Common.UI.CheckBox checkBoxEndCombined;
		private ZALNERO.Common.UI.MenuGroupBox grouper2;
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
		private ZALNERO.Common.UI.Panel panel2;
		private ZALNERO.Common.UI.ContentFrame mainPanel;
		private ZALNERO.Common.UI.Panel panel3;
		private ZALNERO.Common.UI.Button Cancel;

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayWizardForm));
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
			this.mainPanel = new ZALNERO.Common.UI.ContentFrame();
			this.tabControl1 = new ZALNERO.Common.UI.TabControl();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.panel1 = new ZALNERO.Common.UI.Panel();
			this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
			this.grouper1 = new ZALNERO.Common.UI.MenuGroupBox();
			this.checkBoxEndCombined = new ZALNERO.Common.UI.CheckBox();
			this.checkBoxRunCombined = new ZALNERO.Common.UI.CheckBox();
			this.panel2 = new ZALNERO.Common.UI.Panel();
			this.grouper2 = new ZALNERO.Common.UI.MenuGroupBox();
			this.labelTest = new ZALNERO.Common.UI.Label();
			this.labelDisplay = new ZALNERO.Common.UI.Label();
			this.TestPanel = new ZALNERO.Common.UI.Panel();
			this.TestLayoutPanel = new ZALNERO.Common.UI.TableLayoutPanel();
			this.panel3 = new ZALNERO.Common.UI.Panel();
			this.Cancel = new ZALNERO.Common.UI.Button();
			this.OK = new ZALNERO.Common.UI.Button();
			this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
			this.linkLabel8 = new System.Windows.Forms.LinkLabel();
			this.checkBox1 = new ZALNERO.Common.UI.CheckBox();
			this.toolStripContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.mainPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.grouper1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.grouper2.SuspendLayout();
			this.TestPanel.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer1
			// 
			resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
			resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
			this.toolStripContainer1.Name = "toolStripContainer1";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.mainPanel, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// mainPanel
			// 
			this.mainPanel.BackColor = System.Drawing.Color.Empty;
			this.mainPanel.Controls.Add(this.tabControl1);
			resources.ApplyResources(this.mainPanel, "mainPanel");
			this.mainPanel.Name = "mainPanel";
			// 
			// tabControl1
			// 
			this.tabControl1.CloseableTabs = true;
			this.tabControl1.ContextMenuStrip = this.contextMenuStrip1;
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tableLayoutPanel2);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.grouper1, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.panel3, 0, 4);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// grouper1
			// 
			this.grouper1.CanToggle = false;
			this.grouper1.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.grouper1.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
			this.grouper1.CaptionHeight = 32;
			this.grouper1.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.grouper1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.grouper1.Controls.Add(this.checkBoxEndCombined);
			this.grouper1.Controls.Add(this.checkBoxRunCombined);
			resources.ApplyResources(this.grouper1, "grouper1");
			this.grouper1.ForeColor = System.Drawing.Color.White;
			this.grouper1.HideControlsInCaption = false;
			this.grouper1.Name = "grouper1";
			// 
			// checkBoxEndCombined
			// 
			resources.ApplyResources(this.checkBoxEndCombined, "checkBoxEndCombined");
			this.checkBoxEndCombined.ForeColor = System.Drawing.Color.White;
			this.checkBoxEndCombined.Name = "checkBoxEndCombined";
			this.checkBoxEndCombined.UseVisualStyleBackColor = true;
			// 
			// checkBoxRunCombined
			// 
			resources.ApplyResources(this.checkBoxRunCombined, "checkBoxRunCombined");
			this.checkBoxRunCombined.ForeColor = System.Drawing.Color.White;
			this.checkBoxRunCombined.Name = "checkBoxRunCombined";
			this.checkBoxRunCombined.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.grouper2);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// grouper2
			// 
			this.grouper2.CanToggle = false;
			this.grouper2.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.grouper2.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
			this.grouper2.CaptionHeight = 32;
			this.grouper2.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.grouper2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.grouper2.Controls.Add(this.labelTest);
			this.grouper2.Controls.Add(this.labelDisplay);
			this.grouper2.Controls.Add(this.TestPanel);
			resources.ApplyResources(this.grouper2, "grouper2");
			this.grouper2.ForeColor = System.Drawing.Color.White;
			this.grouper2.HideControlsInCaption = false;
			this.grouper2.Name = "grouper2";
			// 
			// labelTest
			// 
			resources.ApplyResources(this.labelTest, "labelTest");
			this.labelTest.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
			this.labelTest.BorderWidth = 1F;
			this.labelTest.Name = "labelTest";
			this.labelTest.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelTest.SubIndicatorItem01 = true;
			this.labelTest.SubText = "";
			this.labelTest.SubTextColor = System.Drawing.Color.DarkGray;
			// 
			// labelDisplay
			// 
			this.labelDisplay.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
			this.labelDisplay.BorderWidth = 1F;
			resources.ApplyResources(this.labelDisplay, "labelDisplay");
			this.labelDisplay.Name = "labelDisplay";
			this.labelDisplay.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelDisplay.SubIndicatorItem01 = true;
			this.labelDisplay.SubText = "";
			this.labelDisplay.SubTextColor = System.Drawing.Color.DarkGray;
			// 
			// TestPanel
			// 
			resources.ApplyResources(this.TestPanel, "TestPanel");
			this.TestPanel.Controls.Add(this.TestLayoutPanel);
			this.TestPanel.Name = "TestPanel";
			// 
			// TestLayoutPanel
			// 
			resources.ApplyResources(this.TestLayoutPanel, "TestLayoutPanel");
			this.TestLayoutPanel.Name = "TestLayoutPanel";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.Cancel);
			this.panel3.Controls.Add(this.OK);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.Cancel, "Cancel");
			this.Cancel.ImageTransparentColor = System.Drawing.Color.Empty;
			this.Cancel.Name = "Cancel";
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.OK, "OK");
			this.OK.ImageTransparentColor = System.Drawing.Color.Empty;
			this.OK.Name = "OK";
			this.OK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// BottomToolStripPanel
			// 
			resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
			this.BottomToolStripPanel.Name = "BottomToolStripPanel";
			this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			// 
			// TopToolStripPanel
			// 
			resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
			this.TopToolStripPanel.Name = "TopToolStripPanel";
			this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			// 
			// RightToolStripPanel
			// 
			resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
			this.RightToolStripPanel.Name = "RightToolStripPanel";
			this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			// 
			// LeftToolStripPanel
			// 
			resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
			this.LeftToolStripPanel.Name = "LeftToolStripPanel";
			this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			// 
			// ContentPanel
			// 
			resources.ApplyResources(this.ContentPanel, "ContentPanel");
			// 
			// linkLabel8
			// 
			resources.ApplyResources(this.linkLabel8, "linkLabel8");
			this.linkLabel8.LinkColor = System.Drawing.Color.FromArgb(0, 192, 0);
			this.linkLabel8.Name = "linkLabel8";
			this.linkLabel8.TabStop = true;
			// 
			// checkBox1
			// 
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.ForeColor = System.Drawing.Color.White;
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// DisplayWizardForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.toolStripContainer1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.Name = "DisplayWizardForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisplayWizardForm_FormClosing);
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.mainPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.grouper1.ResumeLayout(false);
			this.grouper1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.grouper2.ResumeLayout(false);
			this.grouper2.PerformLayout();
			this.TestPanel.ResumeLayout(false);
			this.TestPanel.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
