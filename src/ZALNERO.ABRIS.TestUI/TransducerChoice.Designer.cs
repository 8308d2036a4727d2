namespace ZALNERO.ABRIS.TestUI
{
    partial class TransducerChoice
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelSelectTransducer = new ZALNERO.Common.UI.Label();
            this.SuspendLayout();
            // 
            // labelSelectTransducer
            // 
            this.labelSelectTransducer.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSelectTransducer.BorderWidth = 1F;
            this.labelSelectTransducer.Location = new System.Drawing.Point(27, 18);
            this.labelSelectTransducer.Name = "labelSelectTransducer";
            this.labelSelectTransducer.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSelectTransducer.Size = new System.Drawing.Size(163, 27);
            this.labelSelectTransducer.SubIndicatorItem01 = true;
            this.labelSelectTransducer.SubText = "";
            this.labelSelectTransducer.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelSelectTransducer.TabIndex = 2;
            this.labelSelectTransducer.Text = ZALNERO.ABRIS.ABRISCommon.Properties.Resources.SelectWhichTransducerToUse;
            // 
            // TransducerChoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(214, 279);
            this.ControlBox = false;
            this.Controls.Add(this.labelSelectTransducer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TransducerChoice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ZALNERO.ABRIS.ABRISCommon.Properties.Resources.SelectTransducerDialogHeader;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TransducerChoice_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        private ZALNERO.Common.UI.Label labelSelectTransducer;
    }
}
