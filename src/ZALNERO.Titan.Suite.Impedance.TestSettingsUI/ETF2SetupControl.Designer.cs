using System;
using ZALNERO.Common.UI;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class ETF2SetupControl
    {
        private global::System.ComponentModel.IContainer components = null;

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

        #region Kod genererad av Komponentdesignern

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ETF2SetupControl));
            this.startPressureLabel = new ZALNERO.Common.UI.Label();
            this.startPressureScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.testDurationLabel = new ZALNERO.Common.UI.Label();
            this.testDurationScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.instructionButton = new ZALNERO.Common.UI.Button();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.nameOfSelectedTesttextBox = new ZALNERO.Common.UI.TextBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.groupBox3 = new ZALNERO.Common.UI.GroupBox();
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTesttextBox, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // startPressureLabel
            // 
            resources.ApplyResources(this.startPressureLabel, "startPressureLabel");
            this.startPressureLabel.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.startPressureLabel.BorderWidth = 1F;
            this.startPressureLabel.Name = "startPressureLabel";
            this.startPressureLabel.RequiredIndicatorAlign = global::System.Drawing.ContentAlignment.TopRight;
            this.startPressureLabel.SubIndicatorItem01 = true;
            this.startPressureLabel.SubText = "";
            this.startPressureLabel.SubTextColor = global::System.Drawing.Color.DarkGray;
            // 
            // startPressureScrollBar
            // 
            this.startPressureScrollBar.BackColor = global::System.Drawing.Color.Transparent;
            resources.ApplyResources(this.startPressureScrollBar, "startPressureScrollBar");
            this.startPressureScrollBar.ForeColor = global::System.Drawing.Color.White;
            this.startPressureScrollBar.LargeChange = 50;
            this.startPressureScrollBar.Maximum = 300;
            this.startPressureScrollBar.Minimum = -600;
            this.startPressureScrollBar.Name = "startPressureScrollBar";
            this.startPressureScrollBar.SmallChange = 25;
            this.startPressureScrollBar.TabStop = true;
            this.startPressureScrollBar.Value = 300;
            this.startPressureScrollBar.ValueChanged += new System.EventHandler(this.startPressureScrollBar_ValueChanged);
            // 
            // testDurationLabel
            // 
            resources.ApplyResources(this.testDurationLabel, "testDurationLabel");
            this.testDurationLabel.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.testDurationLabel.BorderWidth = 1F;
            this.testDurationLabel.Name = "testDurationLabel";
            this.testDurationLabel.RequiredIndicatorAlign = global::System.Drawing.ContentAlignment.TopRight;
            this.testDurationLabel.SubIndicatorItem01 = true;
            this.testDurationLabel.SubText = "";
            this.testDurationLabel.SubTextColor = global::System.Drawing.Color.DarkGray;
            // 
            // testDurationScrollBar
            // 
            this.testDurationScrollBar.BackColor = global::System.Drawing.Color.Transparent;
            resources.ApplyResources(this.testDurationScrollBar, "testDurationScrollBar");
            this.testDurationScrollBar.ForeColor = global::System.Drawing.Color.White;
            this.testDurationScrollBar.LargeChange = 30;
            this.testDurationScrollBar.Maximum = 150;
            this.testDurationScrollBar.Minimum = 30;
            this.testDurationScrollBar.Name = "testDurationScrollBar";
            this.testDurationScrollBar.SmallChange = 30;
            this.testDurationScrollBar.TabStop = true;
            this.testDurationScrollBar.Value = 30;
            this.testDurationScrollBar.ValueChanged += new System.EventHandler(this.testDurationScrollBar_ValueChanged);
            // 
            // instructionButton
            // 
            this.instructionButton.ImageTransparentColor = global::System.Drawing.Color.Empty;
            resources.ApplyResources(this.instructionButton, "instructionButton");
            this.instructionButton.Name = "instructionButton";
            this.instructionButton.Click += new System.EventHandler(this.instructionButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = global::System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = global::System.Drawing.Color.DarkGray;
            // 
            // nameOfSelectedTesttextBox
            // 
            this.nameOfSelectedTesttextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTesttextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.nameOfSelectedTesttextBox, "nameOfSelectedTesttextBox");
            this.nameOfSelectedTesttextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTesttextBox.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTesttextBox.Name = "nameOfSelectedTesttextBox";
            this.nameOfSelectedTesttextBox.TextBackColor = global::System.Drawing.SystemColors.Window;
            this.nameOfSelectedTesttextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTesttextBox_TextChanged);
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = global::System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = global::System.Drawing.ContentAlignment.TopRight;
            this.label3.SubIndicatorItem01 = true;
            this.label3.SubText = "";
            this.label3.SubTextColor = global::System.Drawing.Color.DarkGray;
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox3.CaptionTextAlign = global::System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.instructionButton);
            this.groupBox3.Controls.Add(this.pictureBox6);
            this.groupBox3.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox2.CaptionTextAlign = global::System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.testDurationScrollBar);
            this.groupBox2.Controls.Add(this.startPressureScrollBar);
            this.groupBox2.Controls.Add(this.testDurationLabel);
            this.groupBox2.Controls.Add(this.startPressureLabel);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ETF2SetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = global::System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ETF2SetupControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Button instructionButton;
        private global::System.Windows.Forms.PictureBox pictureBox1;
        private Label testDurationLabel;
        private SetupScrollBar startPressureScrollBar;
        private Label label2;
        private SetupScrollBar testDurationScrollBar;
        private Label startPressureLabel;
        private TextBox nameOfSelectedTesttextBox;
        private TableLayoutPanel tableLayoutPanel1;
        private global::System.Windows.Forms.PictureBox pictureBox6;
        private Label label3;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
    }
}
