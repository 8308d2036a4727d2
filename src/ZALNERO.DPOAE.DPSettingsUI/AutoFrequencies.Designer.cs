namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class AutoFrequencies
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoFrequencies));
            this.labelStartValue = new ZALNERO.Common.UI.Label();
            this.textBoxStartValue = new ZALNERO.Common.UI.TextBox();
            this.labelStopValue = new ZALNERO.Common.UI.Label();
            this.textBoxStopValue = new ZALNERO.Common.UI.TextBox();
            this.buttonGenerate = new ZALNERO.Common.UI.Button();
            this.checkBoxLogarithmic = new ZALNERO.Common.UI.CheckBox();
            this.labelFrequencies = new ZALNERO.Common.UI.Label();
            this.numericUpDownFrequencies = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrequencies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelStartValue
            // 
            resources.ApplyResources(this.labelStartValue, "labelStartValue");
            this.labelStartValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelStartValue.BorderWidth = 1F;
            this.labelStartValue.Name = "labelStartValue";
            this.labelStartValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelStartValue.SubIndicatorItem01 = true;
            this.labelStartValue.SubText = "";
            this.labelStartValue.SubTextColor = System.Drawing.Color.DarkGray;
            this.toolTip1.SetToolTip(this.labelStartValue, resources.GetString("labelStartValue.ToolTip"));
            // 
            // textBoxStartValue
            // 
            this.textBoxStartValue.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxStartValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxStartValue, "textBoxStartValue");
            this.textBoxStartValue.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxStartValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxStartValue.Name = "textBoxStartValue";
            this.textBoxStartValue.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxStartValue.TextChanged += new System.EventHandler(this.TextBoxStartFrequencyTextChanged);
            // 
            // labelStopValue
            // 
            resources.ApplyResources(this.labelStopValue, "labelStopValue");
            this.labelStopValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelStopValue.BorderWidth = 1F;
            this.labelStopValue.Name = "labelStopValue";
            this.labelStopValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelStopValue.SubIndicatorItem01 = true;
            this.labelStopValue.SubText = "";
            this.labelStopValue.SubTextColor = System.Drawing.Color.DarkGray;
            this.toolTip1.SetToolTip(this.labelStopValue, resources.GetString("labelStopValue.ToolTip"));
            // 
            // textBoxStopValue
            // 
            this.textBoxStopValue.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxStopValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxStopValue, "textBoxStopValue");
            this.textBoxStopValue.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxStopValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxStopValue.Name = "textBoxStopValue";
            this.textBoxStopValue.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxStopValue.TextChanged += new System.EventHandler(this.TextBoxStopFrequencyTextChanged);
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonGenerate.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonGenerate, "buttonGenerate");
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Click += new System.EventHandler(this.ButtonGenerateClick);
            // 
            // checkBoxLogarithmic
            // 
            resources.ApplyResources(this.checkBoxLogarithmic, "checkBoxLogarithmic");
            this.checkBoxLogarithmic.Checked = true;
            this.checkBoxLogarithmic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLogarithmic.ForeColor = System.Drawing.Color.White;
            this.checkBoxLogarithmic.Name = "checkBoxLogarithmic";
            this.checkBoxLogarithmic.UseVisualStyleBackColor = true;
            // 
            // labelFrequencies
            // 
            resources.ApplyResources(this.labelFrequencies, "labelFrequencies");
            this.labelFrequencies.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFrequencies.BorderWidth = 1F;
            this.labelFrequencies.Name = "labelFrequencies";
            this.labelFrequencies.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFrequencies.SubIndicatorItem01 = true;
            this.labelFrequencies.SubText = "";
            this.labelFrequencies.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // numericUpDownFrequencies
            // 
            resources.ApplyResources(this.numericUpDownFrequencies, "numericUpDownFrequencies");
            this.numericUpDownFrequencies.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDownFrequencies.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownFrequencies.Name = "numericUpDownFrequencies";
            this.numericUpDownFrequencies.ReadOnly = true;
            this.numericUpDownFrequencies.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownFrequencies.ValueChanged += new System.EventHandler(this.numericUpDownFrequencies_ValueChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // AutoFrequencies
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.numericUpDownFrequencies);
            this.Controls.Add(this.labelFrequencies);
            this.Controls.Add(this.checkBoxLogarithmic);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.textBoxStopValue);
            this.Controls.Add(this.labelStopValue);
            this.Controls.Add(this.textBoxStartValue);
            this.Controls.Add(this.labelStartValue);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoFrequencies";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrequencies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ZALNERO.Common.UI.Label labelStartValue;
        private ZALNERO.Common.UI.TextBox textBoxStartValue;
        private ZALNERO.Common.UI.Label labelStopValue;
        private ZALNERO.Common.UI.TextBox textBoxStopValue;
        private ZALNERO.Common.UI.Button buttonGenerate;
        private ZALNERO.Common.UI.CheckBox checkBoxLogarithmic;
        private ZALNERO.Common.UI.Label labelFrequencies;
        private System.Windows.Forms.NumericUpDown numericUpDownFrequencies;
        private ZALNERO.Common.UI.ToolTip toolTip1;
        private ZALNERO.Common.UI.Button buttonCancel;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
