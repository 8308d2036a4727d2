using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Common.UI;

namespace ZALNERO.TEOAE.TESettingsUI {
    partial class FrequencyItem {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZALNERO.TEOAE.TESettingsUI.FrequencyItem));
            this.checkBoxMandatory = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxSelected = new ZALNERO.Common.UI.CheckBox();
            this.label4 = new ZALNERO.Common.UI.Label();
            this.upDownMinSNR = new System.Windows.Forms.DomainUpDown();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxMandatory
            // 
            resources.ApplyResources(this.checkBoxMandatory, "checkBoxMandatory");
            this.checkBoxMandatory.ForeColor = Color.White;
            this.checkBoxMandatory.Name = "checkBoxMandatory";
            this.checkBoxMandatory.UseVisualStyleBackColor = true;
            this.checkBoxMandatory.CheckedChanged += new System.EventHandler(this.checkBoxMandatory_CheckedChanged);
            // 
            // checkBoxSelected
            // 
            resources.ApplyResources(this.checkBoxSelected, "checkBoxSelected");
            this.checkBoxSelected.ForeColor = Color.White;
            this.checkBoxSelected.Name = "checkBoxSelected";
            this.checkBoxSelected.UseVisualStyleBackColor = true;
            this.checkBoxSelected.CheckedChanged += new System.EventHandler(this.checkBoxSelected_CheckedChanged);
            // 
            // label4
            // 
            this.label4.BorderColor = Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.BorderWidth = 1F;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = ContentAlignment.TopRight;
            // 
            // upDownMinSNR
            // 
            this.upDownMinSNR.Cursor = Cursors.Default;
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items1"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items2"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items3"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items4"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items5"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items6"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items7"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items8"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items9"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items10"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items11"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items12"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items13"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items14"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items15"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items16"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items17"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items18"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items19"));
            this.upDownMinSNR.Items.Add(resources.GetString("upDownMinSNR.Items20"));
            resources.ApplyResources(this.upDownMinSNR, "upDownMinSNR");
            this.upDownMinSNR.Name = "upDownMinSNR";
            this.upDownMinSNR.ReadOnly = true;
            this.upDownMinSNR.SelectedItemChanged += new System.EventHandler(this.upDownMinSNR_SelectedItemChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FrequencyItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DarkRed;
            this.Controls.Add(this.upDownMinSNR);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.checkBoxSelected);
            this.Controls.Add(this.checkBoxMandatory);
            this.MaximumSize = new System.Drawing.Size(10000, 0);
            this.MinimumSize = new System.Drawing.Size(50, 0);
            this.Name = "FrequencyItem";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Designer variables

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ErrorProvider errorProvider1;

        private ZALNERO.Common.UI.CheckBox checkBoxMandatory;
        private ZALNERO.Common.UI.CheckBox checkBoxSelected;
        private ZALNERO.Common.UI.Label label4;
        private System.Windows.Forms.DomainUpDown upDownMinSNR;

        #endregion
    }
}
