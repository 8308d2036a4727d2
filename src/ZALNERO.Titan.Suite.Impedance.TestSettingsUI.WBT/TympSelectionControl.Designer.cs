using System;
using System.ComponentModel;
using System.Drawing;

using ZALNERO.Common.UI;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI.WBT
{
    partial class TympSelectionControl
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
            this.sliderFrequencySelect = new ZALNERO.Common.UI.Slider();
            this.labelCurves = new ZALNERO.Common.UI.Label();
            this.checkBoxShowP = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxShowB = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxShowG = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxShowY = new ZALNERO.Common.UI.CheckBox();
            this.labelSelectFreq1 = new ZALNERO.Common.UI.Label();
            this.comboBoxFrequency = new ZALNERO.Common.UI.ComboBox();
            this.labelFrequency = new ZALNERO.Common.UI.Label();
            this.checkBoxShow = new ZALNERO.Common.UI.CheckBox();
            this.SuspendLayout();
            // 
            // sliderFrequencySelect
            // 
            this.sliderFrequencySelect.BackColor = System.Drawing.Color.Transparent;
            this.sliderFrequencySelect.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sliderFrequencySelect.ForeColor = System.Drawing.Color.White;
            this.sliderFrequencySelect.LargeChange = 50;
            this.sliderFrequencySelect.Location = new System.Drawing.Point(291, 70);
            this.sliderFrequencySelect.Maximum = 4000;
            this.sliderFrequencySelect.Minimum = 200;
            this.sliderFrequencySelect.Name = "sliderFrequencySelect";
            this.sliderFrequencySelect.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.CanvasPaint;
            this.sliderFrequencySelect.Size = new System.Drawing.Size(110, 18);
            this.sliderFrequencySelect.SmallChange = 50;
            this.sliderFrequencySelect.Snap = true;
            this.sliderFrequencySelect.TabIndex = 32;
            this.sliderFrequencySelect.TabStop = true;
            this.sliderFrequencySelect.Value = 200;
            this.sliderFrequencySelect.ValueChanged += new System.EventHandler(this.sliderFrequencySelect1_ValueChanged);
            // 
            // labelCurves
            // 
            this.labelCurves.AutoSize = true;
            this.labelCurves.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelCurves.BorderWidth = 1F;
            this.labelCurves.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelCurves.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurves.Location = new System.Drawing.Point(15, 56);
            this.labelCurves.Name = "labelCurves";
            this.labelCurves.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelCurves.Size = new System.Drawing.Size(43, 14);
            this.labelCurves.SubIndicatorItem01 = true;
            this.labelCurves.SubText = "08-07-2015";
            this.labelCurves.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelCurves.TabIndex = 39;
            this.labelCurves.Text = "Curves";
            // 
            // checkBoxShowP
            // 
            this.checkBoxShowP.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxShowP.AutoSize = true;
            this.checkBoxShowP.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.checkBoxShowP.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowP.Image = null;
            this.checkBoxShowP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxShowP.Location = new System.Drawing.Point(140, 64);
            this.checkBoxShowP.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowP.Name = "checkBoxShowP";
            this.checkBoxShowP.Size = new System.Drawing.Size(64, 20);
            this.checkBoxShowP.TabIndex = 38;
            this.checkBoxShowP.Text = "Phase";
            this.checkBoxShowP.UseVisualStyleBackColor = false;
            this.checkBoxShowP.CheckedChanged += new System.EventHandler(this.checkBoxTymp1ShowP_CheckedChanged);
            // 
            // checkBoxShowB
            // 
            this.checkBoxShowB.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxShowB.AutoSize = true;
            this.checkBoxShowB.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.checkBoxShowB.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowB.Image = null;
            this.checkBoxShowB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxShowB.Location = new System.Drawing.Point(140, 48);
            this.checkBoxShowB.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowB.Name = "checkBoxShowB";
            this.checkBoxShowB.Size = new System.Drawing.Size(38, 20);
            this.checkBoxShowB.TabIndex = 37;
            this.checkBoxShowB.Text = "B";
            this.checkBoxShowB.UseVisualStyleBackColor = false;
            this.checkBoxShowB.CheckedChanged += new System.EventHandler(this.checkBoxTymp1ShowB_CheckedChanged);
            // 
            // checkBoxShowG
            // 
            this.checkBoxShowG.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxShowG.AutoSize = true;
            this.checkBoxShowG.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.checkBoxShowG.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowG.Image = null;
            this.checkBoxShowG.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxShowG.Location = new System.Drawing.Point(72, 64);
            this.checkBoxShowG.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowG.Name = "checkBoxShowG";
            this.checkBoxShowG.Size = new System.Drawing.Size(39, 20);
            this.checkBoxShowG.TabIndex = 36;
            this.checkBoxShowG.Text = "G";
            this.checkBoxShowG.UseVisualStyleBackColor = false;
            this.checkBoxShowG.CheckedChanged += new System.EventHandler(this.checkBoxTymp1ShowG_CheckedChanged);
            // 
            // checkBoxShowY
            // 
            this.checkBoxShowY.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxShowY.AutoSize = true;
            this.checkBoxShowY.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.checkBoxShowY.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowY.Image = null;
            this.checkBoxShowY.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxShowY.Location = new System.Drawing.Point(72, 48);
            this.checkBoxShowY.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowY.Name = "checkBoxShowY";
            this.checkBoxShowY.Size = new System.Drawing.Size(38, 20);
            this.checkBoxShowY.TabIndex = 35;
            this.checkBoxShowY.Text = "Y";
            this.checkBoxShowY.UseVisualStyleBackColor = false;
            this.checkBoxShowY.CheckedChanged += new System.EventHandler(this.checkBoxTymp1ShowY_CheckedChanged);
            // 
            // labelSelectFreq1
            // 
            this.labelSelectFreq1.AutoSize = true;
            this.labelSelectFreq1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSelectFreq1.BorderWidth = 1F;
            this.labelSelectFreq1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelSelectFreq1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSelectFreq1.Location = new System.Drawing.Point(406, 73);
            this.labelSelectFreq1.Name = "labelSelectFreq1";
            this.labelSelectFreq1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSelectFreq1.Size = new System.Drawing.Size(19, 14);
            this.labelSelectFreq1.SubIndicatorItem01 = true;
            this.labelSelectFreq1.SubText = "";
            this.labelSelectFreq1.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelSelectFreq1.TabIndex = 34;
            this.labelSelectFreq1.Text = "Hz";
            // 
            // comboBoxFrequency
            // 
            this.comboBoxFrequency.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFrequency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxFrequency.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboBoxFrequency.FormattingEnabled = true;
            this.comboBoxFrequency.IntegralHeight = false;
            this.comboBoxFrequency.Location = new System.Drawing.Point(289, 38);
            this.comboBoxFrequency.Name = "comboBoxFrequency";
            this.comboBoxFrequency.Size = new System.Drawing.Size(165, 22);
            this.comboBoxFrequency.TabIndex = 30;
            this.comboBoxFrequency.SelectedIndexChanged += new System.EventHandler(this.comboBoxFrequency_1_SelectedIndexChanged);
            // 
            // labelFrequency
            // 
            this.labelFrequency.AutoSize = true;
            this.labelFrequency.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelFrequency.BorderWidth = 1F;
            this.labelFrequency.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelFrequency.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelFrequency.Location = new System.Drawing.Point(288, 17);
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFrequency.Size = new System.Drawing.Size(63, 14);
            this.labelFrequency.SubIndicatorItem01 = true;
            this.labelFrequency.SubText = "08-07-2015";
            this.labelFrequency.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelFrequency.TabIndex = 31;
            this.labelFrequency.Text = "Frequency";
            // 
            // checkBoxShow
            // 
            this.checkBoxShow.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBoxShow.AutoSize = true;
            this.checkBoxShow.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.checkBoxShow.ForeColor = System.Drawing.Color.White;
            this.checkBoxShow.Image = null;
            this.checkBoxShow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxShow.Location = new System.Drawing.Point(15, 23);
            this.checkBoxShow.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShow.Name = "checkBoxShow";
            this.checkBoxShow.Size = new System.Drawing.Size(94, 20);
            this.checkBoxShow.TabIndex = 40;
            this.checkBoxShow.Text = "Show/Hide";
            this.checkBoxShow.UseVisualStyleBackColor = true;
            this.checkBoxShow.CheckedChanged += new System.EventHandler(this.checkBoxShow_2_SingleTymp_CheckedChanged);
            // 
            // TympSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.checkBoxShow);
            this.Controls.Add(this.sliderFrequencySelect);
            this.Controls.Add(this.labelCurves);
            this.Controls.Add(this.checkBoxShowP);
            this.Controls.Add(this.checkBoxShowB);
            this.Controls.Add(this.checkBoxShowG);
            this.Controls.Add(this.checkBoxShowY);
            this.Controls.Add(this.labelSelectFreq1);
            this.Controls.Add(this.comboBoxFrequency);
            this.Controls.Add(this.labelFrequency);
            this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "TympSelectionControl";
            this.Size = new System.Drawing.Size(541, 107);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        public Slider sliderFrequencySelect;
        private Label labelCurves;
        private CheckBox checkBoxShowP;
        private CheckBox checkBoxShowB;
        private CheckBox checkBoxShowG;
        private CheckBox checkBoxShowY;
        private Label labelSelectFreq1;
        private ComboBox comboBoxFrequency;
        private Label labelFrequency;
        public CheckBox checkBoxShow;
    }
}
