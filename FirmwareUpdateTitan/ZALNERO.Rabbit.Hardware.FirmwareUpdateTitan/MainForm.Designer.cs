namespace ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.buttonSend = new ZALNERO.Common.UI.Button();
            this.buttonClose = new ZALNERO.Common.UI.Button();
            this.groupBoxVersionNumbers = new ZALNERO.Common.UI.GroupBox();
            this.buttonDetect = new ZALNERO.Common.UI.Button();
            this.comboBoxHardware = new ZALNERO.Common.UI.ComboBox();
            this.labelFirmwareVersion = new ZALNERO.Common.UI.Label();
            this.panel2 = new ZALNERO.Common.UI.Panel();
            this.groupBoxUpgrade = new ZALNERO.Common.UI.GroupBox();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.labelFileFirmwareVersion = new ZALNERO.Common.UI.Label();
            this.labelFileMcuVersion = new ZALNERO.Common.UI.Label();
            this.labelFileDspVersion = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
            ZALNERO.Common.UI.Label label1 = new ZALNERO.Common.UI.Label();
            ZALNERO.Common.UI.Label label2 = new ZALNERO.Common.UI.Label();
            ZALNERO.Common.UI.Label label3 = new ZALNERO.Common.UI.Label();
            ZALNERO.Common.UI.Label label4 = new ZALNERO.Common.UI.Label();
            ZALNERO.Common.UI.Label label6 = new ZALNERO.Common.UI.Label();
            ZALNERO.Common.UI.Panel panel1 = new ZALNERO.Common.UI.Panel();
            panel1.SuspendLayout();
            this.groupBoxVersionNumbers.SuspendLayout();
            this.groupBoxUpgrade.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label1.Trim = false;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label2.Trim = false;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label3.Trim = false;
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label4.Trim = false;
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label6.Trim = false;
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(this.buttonSend);
            panel1.Controls.Add(this.buttonClose);
            panel1.Name = "panel1";
            // 
            // buttonSend
            // 
            resources.ApplyResources(this.buttonSend, "buttonSend");
            this.buttonSend.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxVersionNumbers
            // 
            resources.ApplyResources(this.groupBoxVersionNumbers, "groupBoxVersionNumbers");
            this.groupBoxVersionNumbers.CaptionFormat = ZALNERO.Common.UI.Wrap.Wrap;
            this.groupBoxVersionNumbers.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxVersionNumbers.Controls.Add(this.buttonDetect);
            this.groupBoxVersionNumbers.Controls.Add(this.comboBoxHardware);
            this.groupBoxVersionNumbers.Controls.Add(label1);
            this.groupBoxVersionNumbers.Controls.Add(label2);
            this.groupBoxVersionNumbers.Controls.Add(this.labelFirmwareVersion);
            this.groupBoxVersionNumbers.Controls.Add(this.panel2);
            this.groupBoxVersionNumbers.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxVersionNumbers.Name = "groupBoxVersionNumbers";
            this.groupBoxVersionNumbers.TabStop = false;
            // 
            // buttonDetect
            // 
            resources.ApplyResources(this.buttonDetect, "buttonDetect");
            this.buttonDetect.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonDetect.Name = "buttonDetect";
            this.buttonDetect.Click += new System.EventHandler(this.buttonDetect_Click);
            // 
            // comboBoxHardware
            // 
            resources.ApplyResources(this.comboBoxHardware, "comboBoxHardware");
            this.comboBoxHardware.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxHardware.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxHardware.FormattingEnabled = true;
            this.comboBoxHardware.Name = "comboBoxHardware";
            this.comboBoxHardware.SelectedIndexChanged += new System.EventHandler(this.comboBoxHardware_SelectedIndexChanged);
            // 
            // labelFirmwareVersion
            // 
            resources.ApplyResources(this.labelFirmwareVersion, "labelFirmwareVersion");
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            this.labelFirmwareVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFirmwareVersion.Trim = false;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // groupBoxUpgrade
            // 
            resources.ApplyResources(this.groupBoxUpgrade, "groupBoxUpgrade");
            this.groupBoxUpgrade.CaptionFormat = ZALNERO.Common.UI.Wrap.Wrap;
            this.groupBoxUpgrade.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxUpgrade.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxUpgrade.MinimumSize = new System.Drawing.Size(365, 0);
            this.groupBoxUpgrade.Name = "groupBoxUpgrade";
            this.groupBoxUpgrade.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(label3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelFileFirmwareVersion, 1, 0);
            this.tableLayoutPanel1.Controls.Add(label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelFileMcuVersion, 1, 1);
            this.tableLayoutPanel1.Controls.Add(label6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelFileDspVersion, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelFileFirmwareVersion
            // 
            resources.ApplyResources(this.labelFileFirmwareVersion, "labelFileFirmwareVersion");
            this.labelFileFirmwareVersion.Name = "labelFileFirmwareVersion";
            this.labelFileFirmwareVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFileFirmwareVersion.Trim = false;
            // 
            // labelFileMcuVersion
            // 
            resources.ApplyResources(this.labelFileMcuVersion, "labelFileMcuVersion");
            this.labelFileMcuVersion.Name = "labelFileMcuVersion";
            this.labelFileMcuVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFileMcuVersion.Trim = false;
            // 
            // labelFileDspVersion
            // 
            resources.ApplyResources(this.labelFileDspVersion, "labelFileDspVersion");
            this.labelFileDspVersion.Name = "labelFileDspVersion";
            this.labelFileDspVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFileDspVersion.Trim = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBoxVersionNumbers, 0, 0);
            this.tableLayoutPanel2.Controls.Add(panel1, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.groupBoxUpgrade, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            panel1.ResumeLayout(false);
            this.groupBoxVersionNumbers.ResumeLayout(false);
            this.groupBoxVersionNumbers.PerformLayout();
            this.groupBoxUpgrade.ResumeLayout(false);
            this.groupBoxUpgrade.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZALNERO.Common.UI.Button buttonClose;
        private ZALNERO.Common.UI.GroupBox groupBoxVersionNumbers;
        private ZALNERO.Common.UI.Button buttonDetect;
        private ZALNERO.Common.UI.ComboBox comboBoxHardware;
        private ZALNERO.Common.UI.Label labelFirmwareVersion;
        private ZALNERO.Common.UI.Panel panel2;
        private ZALNERO.Common.UI.GroupBox groupBoxUpgrade;
        private ZALNERO.Common.UI.Button buttonSend;
        private ZALNERO.Common.UI.Label labelFileFirmwareVersion;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Label labelFileMcuVersion;
        private ZALNERO.Common.UI.Label labelFileDspVersion;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
    }
}
