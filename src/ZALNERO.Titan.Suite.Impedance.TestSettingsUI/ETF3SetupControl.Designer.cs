using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class ETF3SetupControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ETF3SetupControl));
            this.testSequencePictureBox = new System.Windows.Forms.PictureBox();
            this.instructionButton = new ZALNERO.Common.UI.Button();
            this.testDurationScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.testDurationLabel = new ZALNERO.Common.UI.Label();
            this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.testSequencePictureBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // testSequencePictureBox
            // 
            this.testSequencePictureBox.BackColor = global::System.Drawing.Color.Transparent;
            resources.ApplyResources(this.testSequencePictureBox, "testSequencePictureBox");
            this.testSequencePictureBox.Name = "testSequencePictureBox";
            this.testSequencePictureBox.TabStop = false;
            // 
            // instructionButton
            // 
            this.instructionButton.ImageTransparentColor = global::System.Drawing.Color.Empty;
            resources.ApplyResources(this.instructionButton, "instructionButton");
            this.instructionButton.Name = "instructionButton";
            this.instructionButton.Click += new System.EventHandler(this.instructionButton_Click);
            // 
            // testDurationScrollBar
            // 
            this.testDurationScrollBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.testDurationScrollBar, "testDurationScrollBar");
            this.testDurationScrollBar.ForeColor = System.Drawing.Color.White;
            this.testDurationScrollBar.Maximum = 60;
            this.testDurationScrollBar.Minimum = 10;
            this.testDurationScrollBar.Name = "testDurationScrollBar";
            this.testDurationScrollBar.SmallChange = 10;
            this.testDurationScrollBar.TabStop = true;
            this.testDurationScrollBar.Value = 10;
            this.testDurationScrollBar.ValueChanged += new System.EventHandler(this.testDurationScrollBar_ValueChanged);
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
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = global::System.Drawing.ContentAlignment.TopRight;
            this.nameOfSelectedTestLabel.SubIndicatorItem01 = true;
            this.nameOfSelectedTestLabel.SubText = "";
            this.nameOfSelectedTestLabel.SubTextColor = global::System.Drawing.Color.DarkGray;
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = global::System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.TextBackColor = global::System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox1.CaptionTextAlign = global::System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.pictureBox5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.testSequencePictureBox);
            this.groupBox1.Controls.Add(this.instructionButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = global::System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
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
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox2.CaptionTextAlign = global::System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.testDurationScrollBar);
            this.groupBox2.Controls.Add(this.testDurationLabel);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ETF3SetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = global::System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ETF3SetupControl";
            ((System.ComponentModel.ISupportInitialize)(this.testSequencePictureBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Button instructionButton;
        private global::System.Windows.Forms.PictureBox testSequencePictureBox;
        private SetupScrollBar testDurationScrollBar;
        private Label testDurationLabel;
        private Label nameOfSelectedTestLabel;
        private TextBox nameOfSelectedTestTextBox;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox1;
        private global::System.Windows.Forms.PictureBox pictureBox5;
        private Label label3;
        private GroupBox groupBox2;
    }
}
