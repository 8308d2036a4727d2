namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class ReflexLineControl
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

        private void InitializeComponent()
        {
            this.checkBoxSelected = new ZALNERO.Common.UI.CheckBox();
            this.stimulusComboBox = new ZALNERO.Common.UI.ComboBox();
            this.outputComboBox = new ZALNERO.Common.UI.ComboBox();
            this.autoCheckBox = new ZALNERO.Common.UI.CheckBox();
            this.stopLevelComboBox = new IAOwnerDrawnColorComboBox();
            this.startLevelComboBox = new IAOwnerDrawnColorComboBox();
            this.SuspendLayout();
            // 
            // checkBoxSelected
            // 
            this.checkBoxSelected.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxSelected.AutoSize = true;
            this.checkBoxSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSelected.ForeColor = System.Drawing.Color.White;
            this.checkBoxSelected.Image = null;
            this.checkBoxSelected.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSelected.Location = new System.Drawing.Point(17, 6);
            this.checkBoxSelected.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxSelected.Name = "checkBoxSelected";
            this.checkBoxSelected.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSelected.TabIndex = 6;
            this.checkBoxSelected.UseVisualStyleBackColor = true;
            this.checkBoxSelected.CheckedChanged += new System.EventHandler(this.checkBoxSelected_CheckedChanged);
            // 
            // stimulusComboBox
            // 
            this.stimulusComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.stimulusComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.stimulusComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.stimulusComboBox.FormattingEnabled = true;
            this.stimulusComboBox.IntegralHeight = false;
            this.stimulusComboBox.Location = new System.Drawing.Point(202, 3);
            this.stimulusComboBox.Name = "stimulusComboBox";
            this.stimulusComboBox.Size = new System.Drawing.Size(90, 22);
            this.stimulusComboBox.TabIndex = 3;
            this.stimulusComboBox.SelectedIndexChanged += new System.EventHandler(this.stimulusComboBox_SelectedIndexChanged);
            // 
            // outputComboBox
            // 
            this.outputComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.outputComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.outputComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.outputComboBox.FormattingEnabled = true;
            this.outputComboBox.IntegralHeight = false;
            this.outputComboBox.Location = new System.Drawing.Point(97, 3);
            this.outputComboBox.Name = "outputComboBox";
            this.outputComboBox.Size = new System.Drawing.Size(90, 22);
            this.outputComboBox.TabIndex = 2;
            this.outputComboBox.SelectedIndexChanged += new System.EventHandler(this.outputComboBox_SelectedIndexChanged);
            // 
            // autoCheckBox
            // 
            this.autoCheckBox.Appearance = System.Windows.Forms.Appearance.Normal;
            this.autoCheckBox.AutoSize = true;
            this.autoCheckBox.Checked = true;
            this.autoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autoCheckBox.ForeColor = System.Drawing.Color.White;
            this.autoCheckBox.Image = null;
            this.autoCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.autoCheckBox.Location = new System.Drawing.Point(55, 6);
            this.autoCheckBox.MinimumSize = new System.Drawing.Size(0, 0);
            this.autoCheckBox.Name = "autoCheckBox";
            this.autoCheckBox.Size = new System.Drawing.Size(15, 14);
            this.autoCheckBox.TabIndex = 1;
            this.autoCheckBox.UseVisualStyleBackColor = true;
            this.autoCheckBox.CheckedChanged += new System.EventHandler(this.autoCheckBox_CheckedChanged);
            // 
            // stopLevelComboBox
            // 
            this.stopLevelComboBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.stopLevelComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.stopLevelComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.stopLevelComboBox.FormattingEnabled = true;
            this.stopLevelComboBox.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(244)))), ((int)(((byte)(56)))));
            this.stopLevelComboBox.HighlightLevel = 100;
            this.stopLevelComboBox.IntegralHeight = false;
            this.stopLevelComboBox.Location = new System.Drawing.Point(369, 3);
            this.stopLevelComboBox.Name = "stopLevelComboBox";
            this.stopLevelComboBox.NonHighlightColor = System.Drawing.Color.White;
            this.stopLevelComboBox.Size = new System.Drawing.Size(54, 22);
            this.stopLevelComboBox.TabIndex = 5;
            this.stopLevelComboBox.SelectedIndexChanged += new System.EventHandler(this.stopLevelComboBox_SelectedIndexChanged);
            // 
            // startLevelComboBox
            // 
            this.startLevelComboBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.startLevelComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.startLevelComboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.startLevelComboBox.FormattingEnabled = true;
            this.startLevelComboBox.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(244)))), ((int)(((byte)(56)))));
            this.startLevelComboBox.HighlightLevel = 100;
            this.startLevelComboBox.IntegralHeight = false;
            this.startLevelComboBox.Location = new System.Drawing.Point(308, 3);
            this.startLevelComboBox.Name = "startLevelComboBox";
            this.startLevelComboBox.NonHighlightColor = System.Drawing.Color.WhiteSmoke;
            this.startLevelComboBox.Size = new System.Drawing.Size(54, 22);
            this.startLevelComboBox.TabIndex = 4;
            this.startLevelComboBox.SelectedIndexChanged += new System.EventHandler(this.startLevelComboBox_SelectedIndexChanged);
            // 
            // ReflexLineControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.checkBoxSelected);
            this.Controls.Add(this.stopLevelComboBox);
            this.Controls.Add(this.startLevelComboBox);
            this.Controls.Add(this.autoCheckBox);
            this.Controls.Add(this.stimulusComboBox);
            this.Controls.Add(this.outputComboBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ReflexLineControl";
            this.Size = new System.Drawing.Size(430, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IAOwnerDrawnColorComboBox stopLevelComboBox;
        private IAOwnerDrawnColorComboBox startLevelComboBox;
        private ZALNERO.Common.UI.ComboBox stimulusComboBox;
        private ZALNERO.Common.UI.ComboBox outputComboBox;
        private ZALNERO.Common.UI.CheckBox autoCheckBox;
        private ZALNERO.Common.UI.CheckBox checkBoxSelected;
    }
}
