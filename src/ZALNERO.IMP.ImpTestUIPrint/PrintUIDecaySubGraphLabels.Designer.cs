using ZALNERO.Common.UI;
using ImpCommon.Properties;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    partial class PrintUIDecaySubGraphLabels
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIDecaySubGraphLabels));
            this.levelLabel = new Label();
            this.pressureLabel = new Label();
            this.decayLabel = new Label();
            this.stimulusLable = new Label();
            this.SuspendLayout();
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.levelLabel.BorderWidth = 1F;
            this.levelLabel.ForeColor = System.Drawing.Color.Black;
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.PaintType = Label.PaintTypes.Normal;
            this.levelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.levelLabel.SubIndicatorItem01 = true;
            this.levelLabel.SubText = "";
            this.levelLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pressureLabel
            //
            resources.ApplyResources(this.pressureLabel, "pressureLabel");
            this.pressureLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.pressureLabel.BorderWidth = 1F;
            this.pressureLabel.ForeColor = System.Drawing.Color.Black;
            this.pressureLabel.Name = "pressureLabel";
            this.pressureLabel.PaintType = Label.PaintTypes.Normal;
            this.pressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.pressureLabel.SubIndicatorItem01 = true;
            this.pressureLabel.SubText = "";
            this.pressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // decayLabel
            // 
            resources.ApplyResources(this.decayLabel, "decayLabel");
            this.decayLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.decayLabel.BorderWidth = 1F;
            this.decayLabel.ForeColor = System.Drawing.Color.Black;
            this.decayLabel.Name = "decayLabel";
            this.decayLabel.PaintType = Label.PaintTypes.Normal;
            this.decayLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.decayLabel.SubIndicatorItem01 = true;
            this.decayLabel.SubText = "";
            this.decayLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stimulusLable
            // 
            resources.ApplyResources(this.stimulusLable, "stimulusLable");
            this.stimulusLable.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stimulusLable.BorderWidth = 1F;
            this.stimulusLable.ForeColor = System.Drawing.Color.Black;
            this.stimulusLable.Name = "stimulusLable";
            this.stimulusLable.PaintType = Label.PaintTypes.Normal;
            this.stimulusLable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusLable.SubIndicatorItem01 = true;
            this.stimulusLable.SubText = "";
            this.stimulusLable.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // PrintUIDecaySubGraphLabels
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.IndianRed;
            this.Controls.Add(this.stimulusLable);
            this.Controls.Add(this.decayLabel);
            this.Controls.Add(this.pressureLabel);
            this.Controls.Add(this.levelLabel);
            this.Name = "PrintUIDecaySubGraphLabels";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZALNERO.Common.UI.Label levelLabel;
        private ZALNERO.Common.UI.Label pressureLabel;
        private ZALNERO.Common.UI.Label decayLabel;
        private ZALNERO.Common.UI.Label stimulusLable;
    }
}
