namespace ImpTestUI.ESRT
{
    partial class TagLineItem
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagLineItem));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.panelTagIndex = new ZALNERO.Common.UI.Panel();
            this.labelTagIndex = new ZALNERO.Common.UI.Label();
            this.panelTagName = new ZALNERO.Common.UI.Panel();
            this.textBoxTagName = new ZALNERO.Common.UI.TextBox();
            this.labelTagName = new ZALNERO.Common.UI.Label();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.pictureBoxDelete = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelTagIndex.SuspendLayout();
            this.panelTagName.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDelete)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelTagIndex, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelTagName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelTagIndex
            // 
            this.panelTagIndex.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panelTagIndex.Controls.Add(this.labelTagIndex);
            resources.ApplyResources(this.panelTagIndex, "panelTagIndex");
            this.panelTagIndex.Name = "panelTagIndex";
            // 
            // labelTagIndex
            // 
            this.labelTagIndex.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTagIndex.BorderWidth = 1F;
            resources.ApplyResources(this.labelTagIndex, "labelTagIndex");
            this.labelTagIndex.ForeColor = System.Drawing.Color.Black;
            this.labelTagIndex.Name = "labelTagIndex";
            this.labelTagIndex.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Border;
            this.labelTagIndex.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTagIndex.SubIndicatorItem01 = true;
            this.labelTagIndex.SubText = "";
            this.labelTagIndex.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // panelTagName
            // 
            this.panelTagName.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panelTagName.Controls.Add(this.textBoxTagName);
            this.panelTagName.Controls.Add(this.labelTagName);
            resources.ApplyResources(this.panelTagName, "panelTagName");
            this.panelTagName.Name = "panelTagName";
            // 
            // textBoxTagName
            // 
            this.textBoxTagName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxTagName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxTagName, "textBoxTagName");
            this.textBoxTagName.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxTagName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxTagName.Name = "textBoxTagName";
            this.textBoxTagName.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // labelTagName
            // 
            this.labelTagName.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTagName.BorderWidth = 1F;
            resources.ApplyResources(this.labelTagName, "labelTagName");
            this.labelTagName.ForeColor = System.Drawing.Color.Black;
            this.labelTagName.Name = "labelTagName";
            this.labelTagName.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Border;
            this.labelTagName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTagName.SubIndicatorItem01 = true;
            this.labelTagName.SubText = "";
            this.labelTagName.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel1.Controls.Add(this.pictureBoxDelete);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // pictureBoxDelete
            // 
            this.pictureBoxDelete.Image = global::ImpCommon.Properties.Resources.Delete;
            resources.ApplyResources(this.pictureBoxDelete, "pictureBoxDelete");
            this.pictureBoxDelete.Name = "pictureBoxDelete";
            this.pictureBoxDelete.TabStop = false;
            // 
            // TagLineItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TagLineItem";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelTagIndex.ResumeLayout(false);
            this.panelTagName.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDelete)).EndInit();
            this.ResumeLayout(false);
        }

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Panel panelTagName;
        private ZALNERO.Common.UI.Label labelTagName;
        private ZALNERO.Common.UI.Panel panelTagIndex;
        private ZALNERO.Common.UI.Label labelTagIndex;
        private ZALNERO.Common.UI.TextBox textBoxTagName;
        private ZALNERO.Common.UI.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBoxDelete;
    }
}
