namespace ImpTestUI.Tymp {
    using System.Diagnostics.CodeAnalysis;

    public partial class TympTextFieldLarge {
        #region Fields.

        /// <summary> Indicates if controls should be hidden. </summary>
        private bool hiddenControls;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Label labelVolume;
        private ZALNERO.Common.UI.Label labelVolumeValue;
        private ZALNERO.Common.UI.Label labelPressure;
        private ZALNERO.Common.UI.Label labelPressureValue;
        private ZALNERO.Common.UI.Label labelCompliance;
        private ZALNERO.Common.UI.Label labelComplianceValue;
        private ZALNERO.Common.UI.Label labelGradient;
        private ZALNERO.Common.UI.Label labelGradientValue;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
        private ZALNERO.Common.UI.Label labelComplianceValueS;
        private ZALNERO.Common.UI.Label labelPressureUnit;
        private ZALNERO.Common.UI.Label labelGradientUnit;
        private ZALNERO.Common.UI.Label labelPressureValueS;
        private ZALNERO.Common.UI.Label labelGradientValueS;
        private ZALNERO.Common.UI.Label labelVolumeValueS;
        private ZALNERO.Common.UI.Label labelVolumeUnit;
        private ZALNERO.Common.UI.Label labelComplianceUnit;
        private ZALNERO.Common.UI.Label labelComplianceS;
        private ZALNERO.Common.UI.Label labelVolumeS;
        private ZALNERO.Common.UI.Label labelPressureS;
        private ZALNERO.Common.UI.Label labelGradientS;

        #region Methods.

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> True if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing) {
            if(disposing && (this.components != null)) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")] 
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TympTextFieldLarge));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.labelVolume = new ZALNERO.Common.UI.Label();
            this.labelVolumeValue = new ZALNERO.Common.UI.Label();
            this.labelCompliance = new ZALNERO.Common.UI.Label();
            this.labelComplianceValue = new ZALNERO.Common.UI.Label();
            this.labelPressure = new ZALNERO.Common.UI.Label();
            this.labelGradient = new ZALNERO.Common.UI.Label();
            this.labelPressureValue = new ZALNERO.Common.UI.Label();
            this.labelGradientValue = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.labelComplianceValueS = new ZALNERO.Common.UI.Label();
            this.labelPressureUnit = new ZALNERO.Common.UI.Label();
            this.labelGradientUnit = new ZALNERO.Common.UI.Label();
            this.labelPressureValueS = new ZALNERO.Common.UI.Label();
            this.labelGradientValueS = new ZALNERO.Common.UI.Label();
            this.labelVolumeValueS = new ZALNERO.Common.UI.Label();
            this.labelVolumeUnit = new ZALNERO.Common.UI.Label();
            this.labelComplianceUnit = new ZALNERO.Common.UI.Label();
            this.labelComplianceS = new ZALNERO.Common.UI.Label();
            this.labelVolumeS = new ZALNERO.Common.UI.Label();
            this.labelPressureS = new ZALNERO.Common.UI.Label();
            this.labelGradientS = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelVolume, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelVolumeValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelCompliance, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelComplianceValue, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressure, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelGradient, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressureValue, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelGradientValue, 3, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelVolume
            // 
            this.labelVolume.AutoEllipsis = true;
            this.labelVolume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelVolume.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelVolume.BorderWidth = 1F;
            resources.ApplyResources(this.labelVolume, "labelVolume");
            this.labelVolume.ForeColor = System.Drawing.Color.Black;
            this.labelVolume.Name = "labelVolume";
            this.labelVolume.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelVolume.RoundCorners = ZALNERO.Common.UI.Corners.TopLeft;
            this.labelVolume.SubIndicatorItem01 = true;
            this.labelVolume.SubText = "";
            this.labelVolume.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelVolumeValue
            // 
            this.labelVolumeValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelVolumeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelVolumeValue.BorderWidth = 1F;
            resources.ApplyResources(this.labelVolumeValue, "labelVolumeValue");
            this.labelVolumeValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelVolumeValue.Name = "labelVolumeValue";
            this.labelVolumeValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelVolumeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelVolumeValue.SubIndicatorItem01 = true;
            this.labelVolumeValue.SubText = "";
            this.labelVolumeValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelCompliance
            // 
            this.labelCompliance.AutoEllipsis = true;
            this.labelCompliance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelCompliance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelCompliance.BorderWidth = 1F;
            resources.ApplyResources(this.labelCompliance, "labelCompliance");
            this.labelCompliance.ForeColor = System.Drawing.Color.Black;
            this.labelCompliance.Name = "labelCompliance";
            this.labelCompliance.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelCompliance.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelCompliance.RoundCorners = ZALNERO.Common.UI.Corners.BottomLeft;
            this.labelCompliance.SubIndicatorItem01 = true;
            this.labelCompliance.SubText = "";
            this.labelCompliance.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelComplianceValue
            // 
            this.labelComplianceValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelComplianceValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelComplianceValue.BorderWidth = 1F;
            resources.ApplyResources(this.labelComplianceValue, "labelComplianceValue");
            this.labelComplianceValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelComplianceValue.Name = "labelComplianceValue";
            this.labelComplianceValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelComplianceValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelComplianceValue.SubIndicatorItem01 = true;
            this.labelComplianceValue.SubText = "";
            this.labelComplianceValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelPressure
            // 
            this.labelPressure.AutoEllipsis = true;
            this.labelPressure.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelPressure.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelPressure.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressure, "labelPressure");
            this.labelPressure.ForeColor = System.Drawing.Color.Black;
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPressure.SubIndicatorItem01 = true;
            this.labelPressure.SubText = "";
            this.labelPressure.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelGradient
            // 
            this.labelGradient.AutoEllipsis = true;
            this.labelGradient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelGradient.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelGradient.BorderWidth = 1F;
            resources.ApplyResources(this.labelGradient, "labelGradient");
            this.labelGradient.ForeColor = System.Drawing.Color.Black;
            this.labelGradient.Name = "labelGradient";
            this.labelGradient.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelGradient.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelGradient.SubIndicatorItem01 = true;
            this.labelGradient.SubText = "";
            this.labelGradient.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelPressureValue
            // 
            this.labelPressureValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelPressureValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelPressureValue.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressureValue, "labelPressureValue");
            this.labelPressureValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelPressureValue.Name = "labelPressureValue";
            this.labelPressureValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelPressureValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPressureValue.RoundCorners = ZALNERO.Common.UI.Corners.TopRight;
            this.labelPressureValue.SubIndicatorItem01 = true;
            this.labelPressureValue.SubText = "";
            this.labelPressureValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelGradientValue
            // 
            this.labelGradientValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelGradientValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelGradientValue.BorderWidth = 1F;
            resources.ApplyResources(this.labelGradientValue, "labelGradientValue");
            this.labelGradientValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelGradientValue.Name = "labelGradientValue";
            this.labelGradientValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelGradientValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelGradientValue.RoundCorners = ZALNERO.Common.UI.Corners.BottomRight;
            this.labelGradientValue.SubIndicatorItem01 = true;
            this.labelGradientValue.SubText = "";
            this.labelGradientValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.labelComplianceValueS, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelPressureUnit, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelGradientUnit, 6, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelPressureValueS, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelGradientValueS, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelVolumeValueS, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelVolumeUnit, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelComplianceUnit, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelComplianceS, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelVolumeS, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressureS, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelGradientS, 4, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labelComplianceValueS
            // 
            resources.ApplyResources(this.labelComplianceValueS, "labelComplianceValueS");
            this.labelComplianceValueS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelComplianceValueS.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelComplianceValueS.BorderWidth = 1F;
            this.labelComplianceValueS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(154)))));
            this.labelComplianceValueS.Name = "labelComplianceValueS";
            this.labelComplianceValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelComplianceValueS.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelComplianceValueS.SubIndicatorItem01 = true;
            this.labelComplianceValueS.SubText = "";
            this.labelComplianceValueS.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelPressureUnit
            // 
            resources.ApplyResources(this.labelPressureUnit, "labelPressureUnit");
            this.labelPressureUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelPressureUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelPressureUnit.BorderWidth = 1F;
            this.labelPressureUnit.ForeColor = System.Drawing.Color.Black;
            this.labelPressureUnit.Name = "labelPressureUnit";
            this.labelPressureUnit.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelPressureUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPressureUnit.RoundCorners = ZALNERO.Common.UI.Corners.TopRight;
            this.labelPressureUnit.SubIndicatorItem01 = true;
            this.labelPressureUnit.SubText = "";
            this.labelPressureUnit.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelGradientUnit
            // 
            resources.ApplyResources(this.labelGradientUnit, "labelGradientUnit");
            this.labelGradientUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelGradientUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelGradientUnit.BorderWidth = 1F;
            this.labelGradientUnit.ForeColor = System.Drawing.Color.Black;
            this.labelGradientUnit.Name = "labelGradientUnit";
            this.labelGradientUnit.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelGradientUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelGradientUnit.RoundCorners = ZALNERO.Common.UI.Corners.BottomRight;
            this.labelGradientUnit.SubIndicatorItem01 = true;
            this.labelGradientUnit.SubText = "";
            this.labelGradientUnit.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelPressureValueS
            // 
            resources.ApplyResources(this.labelPressureValueS, "labelPressureValueS");
            this.labelPressureValueS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelPressureValueS.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelPressureValueS.BorderWidth = 1F;
            this.labelPressureValueS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(154)))));
            this.labelPressureValueS.Name = "labelPressureValueS";
            this.labelPressureValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelPressureValueS.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPressureValueS.SubIndicatorItem01 = true;
            this.labelPressureValueS.SubText = "";
            this.labelPressureValueS.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelGradientValueS
            // 
            resources.ApplyResources(this.labelGradientValueS, "labelGradientValueS");
            this.labelGradientValueS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelGradientValueS.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelGradientValueS.BorderWidth = 1F;
            this.labelGradientValueS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(154)))));
            this.labelGradientValueS.Name = "labelGradientValueS";
            this.labelGradientValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelGradientValueS.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelGradientValueS.SubIndicatorItem01 = true;
            this.labelGradientValueS.SubText = "";
            this.labelGradientValueS.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelVolumeValueS
            // 
            resources.ApplyResources(this.labelVolumeValueS, "labelVolumeValueS");
            this.labelVolumeValueS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelVolumeValueS.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelVolumeValueS.BorderWidth = 1F;
            this.labelVolumeValueS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(154)))));
            this.labelVolumeValueS.Name = "labelVolumeValueS";
            this.labelVolumeValueS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.SubTitle;
            this.labelVolumeValueS.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelVolumeValueS.SubIndicatorItem01 = true;
            this.labelVolumeValueS.SubText = "";
            this.labelVolumeValueS.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelVolumeUnit
            // 
            resources.ApplyResources(this.labelVolumeUnit, "labelVolumeUnit");
            this.labelVolumeUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelVolumeUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelVolumeUnit.BorderWidth = 1F;
            this.labelVolumeUnit.ForeColor = System.Drawing.Color.Black;
            this.labelVolumeUnit.Name = "labelVolumeUnit";
            this.labelVolumeUnit.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelVolumeUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelVolumeUnit.SubIndicatorItem01 = true;
            this.labelVolumeUnit.SubText = "";
            this.labelVolumeUnit.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelComplianceUnit
            // 
            resources.ApplyResources(this.labelComplianceUnit, "labelComplianceUnit");
            this.labelComplianceUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelComplianceUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelComplianceUnit.BorderWidth = 1F;
            this.labelComplianceUnit.ForeColor = System.Drawing.Color.Black;
            this.labelComplianceUnit.Name = "labelComplianceUnit";
            this.labelComplianceUnit.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelComplianceUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelComplianceUnit.SubIndicatorItem01 = true;
            this.labelComplianceUnit.SubText = "";
            this.labelComplianceUnit.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelComplianceS
            // 
            resources.ApplyResources(this.labelComplianceS, "labelComplianceS");
            this.labelComplianceS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelComplianceS.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelComplianceS.BorderWidth = 1F;
            this.labelComplianceS.ForeColor = System.Drawing.Color.Black;
            this.labelComplianceS.Name = "labelComplianceS";
            this.labelComplianceS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelComplianceS.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelComplianceS.RoundCorners = ZALNERO.Common.UI.Corners.BottomLeft;
            this.labelComplianceS.SubIndicatorItem01 = true;
            this.labelComplianceS.SubText = "";
            this.labelComplianceS.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelVolumeS
            // 
            resources.ApplyResources(this.labelVolumeS, "labelVolumeS");
            this.labelVolumeS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelVolumeS.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelVolumeS.BorderWidth = 1F;
            this.labelVolumeS.ForeColor = System.Drawing.Color.Black;
            this.labelVolumeS.Name = "labelVolumeS";
            this.labelVolumeS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelVolumeS.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelVolumeS.RoundCorners = ZALNERO.Common.UI.Corners.TopLeft;
            this.labelVolumeS.SubIndicatorItem01 = true;
            this.labelVolumeS.SubText = "";
            this.labelVolumeS.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelPressureS
            // 
            resources.ApplyResources(this.labelPressureS, "labelPressureS");
            this.labelPressureS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelPressureS.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelPressureS.BorderWidth = 1F;
            this.labelPressureS.ForeColor = System.Drawing.Color.Black;
            this.labelPressureS.Name = "labelPressureS";
            this.labelPressureS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelPressureS.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPressureS.SubIndicatorItem01 = true;
            this.labelPressureS.SubText = "";
            this.labelPressureS.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelGradientS
            // 
            resources.ApplyResources(this.labelGradientS, "labelGradientS");
            this.labelGradientS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelGradientS.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelGradientS.BorderWidth = 1F;
            this.labelGradientS.ForeColor = System.Drawing.Color.Black;
            this.labelGradientS.Name = "labelGradientS";
            this.labelGradientS.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Title;
            this.labelGradientS.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelGradientS.SubIndicatorItem01 = true;
            this.labelGradientS.SubText = "";
            this.labelGradientS.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // TympTextFieldLarge
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TympTextFieldLarge";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        #endregion
        #endregion
    }
}
