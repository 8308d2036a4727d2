using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon.Properties;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    partial class PrintUIWBTympLabels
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIWBTympLabels));
            this.labelUpLeft = new Label();
            this.labelUpRight = new Label();
            this.labelLowRight = new Label();
            this.labelLowLeft = new Label();
            this.SuspendLayout();
            // 
            // labelUpLeft
            // 
            resources.ApplyResources(this.labelUpLeft, "labelUpLeft");
            this.labelUpLeft.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelUpLeft.BorderWidth = 1F;
            this.labelUpLeft.ForeColor = System.Drawing.Color.Black;
            this.labelUpLeft.Name = "labelUpLeft";
            this.labelUpLeft.PaintType = Label.PaintTypes.Normal;
            this.labelUpLeft.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelUpLeft.SubIndicatorItem01 = true;
            this.labelUpLeft.SubText = "";
            this.labelUpLeft.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelUpRight
            // 
            resources.ApplyResources(this.labelUpRight, "labelUpRight");
            this.labelUpRight.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelUpRight.BorderWidth = 1F;
            this.labelUpRight.ForeColor = System.Drawing.Color.Black;
            this.labelUpRight.Name = "labelUpRight";
            this.labelUpRight.PaintType = Label.PaintTypes.Normal;
            this.labelUpRight.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelUpRight.SubIndicatorItem01 = true;
            this.labelUpRight.SubText = "";
            this.labelUpRight.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelLowRight
            // 
            resources.ApplyResources(this.labelLowRight, "labelLowRight");
            this.labelLowRight.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelLowRight.BorderWidth = 1F;
            this.labelLowRight.ForeColor = System.Drawing.Color.Black;
            this.labelLowRight.Name = "labelLowRight";
            this.labelLowRight.PaintType = Label.PaintTypes.Normal;
            this.labelLowRight.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLowRight.SubIndicatorItem01 = true;
            this.labelLowRight.SubText = "";
            this.labelLowRight.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelLowLeft
            // 
            resources.ApplyResources(this.labelLowLeft, "labelLowLeft");
            this.labelLowLeft.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelLowLeft.BorderWidth = 1F;
            this.labelLowLeft.ForeColor = System.Drawing.Color.Black;
            this.labelLowLeft.Name = "labelLowLeft";
            this.labelLowLeft.PaintType = Label.PaintTypes.Normal;
            this.labelLowLeft.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLowLeft.SubIndicatorItem01 = true;
            this.labelLowLeft.SubText = "";
            this.labelLowLeft.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // PrintUIWBTympLabels
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.labelLowLeft);
            this.Controls.Add(this.labelLowRight);
            this.Controls.Add(this.labelUpRight);
            this.Controls.Add(this.labelUpLeft);
            this.Name = "PrintUIWBTympLabels";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZALNERO.Common.UI.Label labelUpLeft;
        private ZALNERO.Common.UI.Label labelUpRight;
        private ZALNERO.Common.UI.Label labelLowRight;
        private ZALNERO.Common.UI.Label labelLowLeft;
    }
}
