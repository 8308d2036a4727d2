using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Common.UI;

namespace ZALNERO.TEOAE.TESettingsUI
{
    partial class FrequencyItemSmall
    {
        private ZALNERO.TEOAE.TECommon.BandInformation method;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZALNERO.TEOAE.TESettingsUI.FrequencyItemSmall));
            this.label4 = new ZALNERO.Common.UI.Label();
            this.errorProviderLicense = new System.Windows.Forms.ErrorProvider(this.components);
            this.checkBoxSelected = new ZALNERO.Common.UI.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLicense)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.label4.Trim = false;
            // 
            // errorProviderLicense
            // 
            this.errorProviderLicense.ContainerControl = this;
            // 
            // checkBoxSelected
            // 
            resources.ApplyResources(this.checkBoxSelected, "checkBoxSelected");
            this.checkBoxSelected.ForeColor = Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxSelected, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxSelected.IconAlignment"))));
            this.checkBoxSelected.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxSelected.Name = "checkBoxSelected";
            this.checkBoxSelected.UseVisualStyleBackColor = false;
            // 
            // FrequencyItemSmall
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DarkRed;
            this.Controls.Add(this.checkBoxSelected);
            this.Controls.Add(this.label4);
            this.MinimumSize = new System.Drawing.Size(0, 23);
            this.Name = "FrequencyItemSmall";
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLicense)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Designer variables
        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.Label label4;

        private System.Windows.Forms.ErrorProvider errorProviderLicense;
        private ZALNERO.Common.UI.CheckBox checkBoxSelected;
        #endregion
    }
}
