using ZALNERO.Common.UI;

namespace ZALNERO.TEOAE.UI.TETestUI {
    partial class BandSummaryItem
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Panel panelLevel;
        private ZALNERO.Common.UI.Label labelLevel;
        private ZALNERO.Common.UI.Panel panelPass;
        private ZALNERO.Common.UI.Panel panelNoise;
        private ZALNERO.Common.UI.Label labelNoise;
        private ZALNERO.Common.UI.Panel panelFrq;
        private ZALNERO.Common.UI.Label labelFrequency;
        private ZALNERO.Common.UI.Panel panelSNR;
        private ZALNERO.Common.UI.Label labelSNR;
        private System.Windows.Forms.PictureBox pictureBox1;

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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BandSummaryItem));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.panelSNR = new ZALNERO.Common.UI.Panel();
            this.labelSNR = new ZALNERO.Common.UI.Label();
            this.panelPass = new ZALNERO.Common.UI.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelNoise = new ZALNERO.Common.UI.Panel();
            this.labelNoise = new ZALNERO.Common.UI.Label();
            this.panelFrq = new ZALNERO.Common.UI.Panel();
            this.labelFrequency = new ZALNERO.Common.UI.Label();
            this.panelLevel = new ZALNERO.Common.UI.Panel();
            this.labelLevel = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelSNR.SuspendLayout();
            this.panelPass.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelNoise.SuspendLayout();
            this.panelFrq.SuspendLayout();
            this.panelLevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelSNR, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelPass, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelNoise, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelFrq, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelLevel, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Resize += new System.EventHandler(this.tableLayoutPanel1_Resize);
            // 
            // panelSNR
            // 
            this.panelSNR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelSNR.Controls.Add(this.labelSNR);
            resources.ApplyResources(this.panelSNR, "panelSNR");
            this.panelSNR.Name = "panelSNR";
            // 
            // labelSNR
            // 
            this.labelSNR.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), 0, 0, 0);
            this.labelSNR.BorderWidth = 1F;
            resources.ApplyResources(this.labelSNR, "labelSNR");
            this.labelSNR.ForeColor = System.Drawing.Color.Black;
            this.labelSNR.Name = "labelSNR";
            this.labelSNR.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Border;
            this.labelSNR.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelPass
            // 
            this.panelPass.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelPass.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panelPass, "panelPass");
            this.panelPass.Name = "panelPass";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.TECommon.Properties.Resources.Check_p0_10x10;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panelNoise
            // 
            this.panelNoise.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelNoise.Controls.Add(this.labelNoise);
            resources.ApplyResources(this.panelNoise, "panelNoise");
            this.panelNoise.Name = "panelNoise";
            // 
            // labelNoise
            // 
            this.labelNoise.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), 0, 0, 0);
            this.labelNoise.BorderWidth = 1F;
            resources.ApplyResources(this.labelNoise, "labelNoise");
            this.labelNoise.ForeColor = System.Drawing.Color.Black;
            this.labelNoise.Name = "labelNoise";
            this.labelNoise.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Border;
            this.labelNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelFrq
            // 
            this.panelFrq.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelFrq.Controls.Add(this.labelFrequency);
            resources.ApplyResources(this.panelFrq, "panelFrq");
            this.panelFrq.Name = "panelFrq";
            // 
            // labelFrequency
            // 
            this.labelFrequency.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), 0, 0, 0);
            this.labelFrequency.BorderWidth = 1F;
            resources.ApplyResources(this.labelFrequency, "labelFrequency");
            this.labelFrequency.ForeColor = System.Drawing.Color.Black;
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Border;
            this.labelFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelLevel
            // 
            this.panelLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelLevel.Controls.Add(this.labelLevel);
            resources.ApplyResources(this.panelLevel, "panelLevel");
            this.panelLevel.Name = "panelLevel";
            // 
            // labelLevel
            // 
            this.labelLevel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), 0, 0, 0);
            this.labelLevel.BorderWidth = 1F;
            resources.ApplyResources(this.labelLevel, "labelLevel");
            this.labelLevel.ForeColor = System.Drawing.Color.Black;
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Border;
            this.labelLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BandSummaryItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BandSummaryItem";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelSNR.ResumeLayout(false);
            this.panelPass.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelNoise.ResumeLayout(false);
            this.panelFrq.ResumeLayout(false);
            this.panelLevel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
