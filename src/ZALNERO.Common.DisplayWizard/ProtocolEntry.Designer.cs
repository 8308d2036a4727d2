namespace ZALNERO.Common.DisplayWizard
{
    partial class ProtocolEntry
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolEntry));
            this.LinkToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.checkBox = new ZALNERO.Common.UI.CheckBox();
            this.EntryName = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.checkBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.EntryName, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // checkBox
            // 
            resources.ApplyResources(this.checkBox, "checkBox");
            this.checkBox.ForeColor = System.Drawing.Color.White;
            this.checkBox.Image = null;
            this.checkBox.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox.Name = "checkBox";
            this.checkBox.UseVisualStyleBackColor = true;
            // 
            // EntryName
            // 
            resources.ApplyResources(this.EntryName, "EntryName");
            this.EntryName.Name = "EntryName";
            this.EntryName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ProtocolEntry
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ProtocolEntry";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public ZALNERO.Common.UI.CheckBox checkBox;
        public System.Windows.Forms.ToolTip LinkToolTip;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Label EntryName;
    }
}
