namespace ZALNERO.Titan.CalibrationTitan.Test
{
    partial class ElectrodeImpedanceTest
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElectrodeImpedanceTest));
            this.instructionsControl1 = new ZALNERO.Common.UI.CalibrationUi.InstructionsControl();
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // instructionsControl1
            // 
            resources.ApplyResources(this.instructionsControl1, "instructionsControl1");
            this.instructionsControl1.BackColor = System.Drawing.Color.Transparent;
            this.instructionsControl1.MinimumSize = new System.Drawing.Size(394, 205);
            this.instructionsControl1.Name = "instructionsControl1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.Wrap;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::ZALNERO.Titan.CalibrationTitan.Properties.Resources.Electrode_Impedance;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.Wrap;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.instructionsControl1);
            this.Name = "ElectrodeImpedanceTest";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZALNERO.Common.UI.CalibrationUi.InstructionsControl instructionsControl1;
        private ZALNERO.Common.UI.GroupBox groupBox1;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.GroupBox groupBox2;
        private ZALNERO.Common.UI.Label label1;
        private ZALNERO.Common.UI.Label label3;
        private ZALNERO.Common.UI.Label label2;
    }
}
