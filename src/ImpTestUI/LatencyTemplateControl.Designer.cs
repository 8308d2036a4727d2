using System.Windows.Forms;
using ImpCommon.Properties;

namespace ImpTestUI
{
    partial class LatencyTemplateControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GeneralReflexGraph GRG;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LatencyTemplateControl));
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.LatencyValueLabel = new ZALNERO.Common.UI.Label();
            this.LatencyValueText = new ZALNERO.Common.UI.Label();
            this.stimulusLabel = new ZALNERO.Common.UI.Label();
            this.stimulusText = new ZALNERO.Common.UI.Label();
            this.PressureLabel = new ZALNERO.Common.UI.Label();
            this.PressureText = new ZALNERO.Common.UI.Label();
            this.leveText = new ZALNERO.Common.UI.Label();
            this.levelLabel = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.label5 = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.tableLayoutPanel3 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.PresurreLabel2 = new ZALNERO.Common.UI.Label();
            this.LatencyLabel2 = new ZALNERO.Common.UI.Label();
            this.StimulusLabelText2 = new ZALNERO.Common.UI.Label();
            this.PressureLabelValue2 = new ZALNERO.Common.UI.Label();
            this.LatencyLabelValue2 = new ZALNERO.Common.UI.Label();
            this.StimulusLabelValue2 = new ZALNERO.Common.UI.Label();
            this.LevelLabelValue2 = new ZALNERO.Common.UI.Label();
            this.labelLevelTextt2 = new ZALNERO.Common.UI.Label();
            this.labelPressureLeft2 = new ZALNERO.Common.UI.Label();
            this.LatencyValueTextLShort = new ZALNERO.Common.UI.Label();
            this.stimulusTextShort = new ZALNERO.Common.UI.Label();
            this.LevelLabel2 = new ZALNERO.Common.UI.Label();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.CornerRadius = 1;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // LatencyValueLabel
            // 
            this.LatencyValueLabel.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            resources.ApplyResources(this.LatencyValueLabel, "LatencyValueLabel");
            this.LatencyValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.LatencyValueLabel.Name = "LatencyValueLabel";
            this.LatencyValueLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.LatencyValueLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LatencyValueLabel.RoundCorners = ZALNERO.Common.UI.Corners.TopRightCorner;
            this.LatencyValueLabel.Trim = false;

            this.LatencyValueLabel.Click += new System.EventHandler(this.LatencyValueLabel_Click);
            // 
            // LatencyValueText
            // 
            this.LatencyValueText.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            resources.ApplyResources(this.LatencyValueText, "LatencyValueText");
            this.LatencyValueText.ForeColor = System.Drawing.Color.Black;
            this.LatencyValueText.Name = "LatencyValueText";
            this.LatencyValueText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.LatencyValueText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LatencyValueText.Trim = false;
            // 
            // stimulusLabel
            // 
            this.stimulusLabel.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            resources.ApplyResources(this.stimulusLabel, "stimulusLabel");
            this.stimulusLabel.ForeColor = System.Drawing.Color.Blue;
            this.stimulusLabel.Name = "stimulusLabel";
            this.stimulusLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.stimulusLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusLabel.Trim = false;
            // 
            // stimulusText
            // 
            this.stimulusText.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            resources.ApplyResources(this.stimulusText, "stimulusText");
            this.stimulusText.ForeColor = System.Drawing.Color.Black;
            this.stimulusText.Name = "stimulusText";
            this.stimulusText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.stimulusText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusText.RoundCorners = ZALNERO.Common.UI.Corners.BottomLeftCorner;
            this.stimulusText.Trim = false;
            // 
            // PressureLabel
            // 
            this.PressureLabel.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            resources.ApplyResources(this.PressureLabel, "PressureLabel");
            this.PressureLabel.ForeColor = System.Drawing.Color.Blue;
            this.PressureLabel.Name = "PressureLabel";
            this.PressureLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.PressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PressureLabel.RoundCorners = ZALNERO.Common.UI.Corners.All;
            this.PressureLabel.Trim = false;
            // 
            // PressureText
            // 
            this.PressureText.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            resources.ApplyResources(this.PressureText, "PressureText");
            this.PressureText.ForeColor = System.Drawing.Color.Black;
            this.PressureText.Name = "PressureText";
            this.PressureText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.PressureText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PressureText.Trim = false;
            // 
            // leveText
            // 
            this.leveText.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            resources.ApplyResources(this.leveText, "leveText");
            this.leveText.ForeColor = System.Drawing.Color.Black;
            this.leveText.Name = "leveText";
            this.leveText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.leveText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.leveText.RoundCorners = ZALNERO.Common.UI.Corners.TopLeftCorner;
            this.leveText.Trim = false;
            // 
            // levelLabel
            // 
            this.levelLabel.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.ForeColor = System.Drawing.Color.Blue;
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.levelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.levelLabel.Trim = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label2, 6, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Frame;
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.RoundCorners = ZALNERO.Common.UI.Corners.All;
            this.label2.Trim = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.label5.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Frame;
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.RoundCorners = ZALNERO.Common.UI.Corners.TopRightCorner;
            this.label5.Trim = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.LatencyValueLabel, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.LatencyValueText, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.stimulusLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.stimulusText, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.PressureLabel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.PressureText, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.leveText, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.levelLabel, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel3, 4);
            this.tableLayoutPanel3.Controls.Add(this.PresurreLabel2, 6, 0);
            this.tableLayoutPanel3.Controls.Add(this.LatencyLabel2, 6, 1);
            this.tableLayoutPanel3.Controls.Add(this.StimulusLabelText2, 3, 1);
            this.tableLayoutPanel3.Controls.Add(this.PressureLabelValue2, 5, 0);
            this.tableLayoutPanel3.Controls.Add(this.LatencyLabelValue2, 5, 1);
            this.tableLayoutPanel3.Controls.Add(this.StimulusLabelValue2, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.LevelLabelValue2, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.labelLevelTextt2, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.labelPressureLeft2, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.LatencyValueTextLShort, 4, 1);
            this.tableLayoutPanel3.Controls.Add(this.stimulusTextShort, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.LevelLabel2, 3, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // PresurreLabel2
            // 
            resources.ApplyResources(this.PresurreLabel2, "PresurreLabel2");
            this.PresurreLabel2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.PresurreLabel2.ForeColor = System.Drawing.Color.Black;
            this.PresurreLabel2.Name = "PresurreLabel2";
            this.PresurreLabel2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Frame;
            this.PresurreLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PresurreLabel2.RoundCorners = ZALNERO.Common.UI.Corners.All;
            this.PresurreLabel2.Trim = false;
            // 
            // LatencyLabel2
            // 
            resources.ApplyResources(this.LatencyLabel2, "LatencyLabel2");
            this.LatencyLabel2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.LatencyLabel2.ForeColor = System.Drawing.Color.Black;
            this.LatencyLabel2.Name = "LatencyLabel2";
            this.LatencyLabel2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Frame;
            this.LatencyLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LatencyLabel2.RoundCorners = ZALNERO.Common.UI.Corners.TopRightCorner;
            this.LatencyLabel2.Trim = false;
            // 
            // StimulusLabelText2
            // 
            resources.ApplyResources(this.StimulusLabelText2, "StimulusLabelText2");
            this.StimulusLabelText2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.StimulusLabelText2.ForeColor = System.Drawing.Color.Black;
            this.StimulusLabelText2.Name = "StimulusLabelText2";
            this.StimulusLabelText2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Frame;
            this.StimulusLabelText2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.StimulusLabelText2.Trim = false;
            // 
            // PressureLabelValue2
            // 
            resources.ApplyResources(this.PressureLabelValue2, "PressureLabelValue2");
            this.PressureLabelValue2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.PressureLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.PressureLabelValue2.Name = "PressureLabelValue2";
            this.PressureLabelValue2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.PressureLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PressureLabelValue2.Trim = false;
            // 
            // LatencyLabelValue2
            // 
            resources.ApplyResources(this.LatencyLabelValue2, "LatencyLabelValue2");
            this.LatencyLabelValue2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.LatencyLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.LatencyLabelValue2.Name = "LatencyLabelValue2";
            this.LatencyLabelValue2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.LatencyLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LatencyLabelValue2.Trim = false;
            // 
            // StimulusLabelValue2
            // 
            resources.ApplyResources(this.StimulusLabelValue2, "StimulusLabelValue2");
            this.StimulusLabelValue2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.StimulusLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.StimulusLabelValue2.Name = "StimulusLabelValue2";
            this.StimulusLabelValue2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.StimulusLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.StimulusLabelValue2.Trim = false;
            // 
            // LevelLabelValue2
            // 
            resources.ApplyResources(this.LevelLabelValue2, "LevelLabelValue2");
            this.LevelLabelValue2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.LevelLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.LevelLabelValue2.Name = "LevelLabelValue2";
            this.LevelLabelValue2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.LevelLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LevelLabelValue2.Trim = false;
            // 
            // labelLevelTextt2
            // 
            resources.ApplyResources(this.labelLevelTextt2, "labelLevelTextt2");
            this.labelLevelTextt2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.labelLevelTextt2.ForeColor = System.Drawing.Color.Black;
            this.labelLevelTextt2.Name = "labelLevelTextt2";
            this.labelLevelTextt2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.labelLevelTextt2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLevelTextt2.RoundCorners = ZALNERO.Common.UI.Corners.TopLeftCorner;
            this.labelLevelTextt2.Trim = false;
            // 
            // labelPressureLeft2
            // 
            resources.ApplyResources(this.labelPressureLeft2, "labelPressureLeft2");
            this.labelPressureLeft2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.labelPressureLeft2.ForeColor = System.Drawing.Color.Black;
            this.labelPressureLeft2.Name = "labelPressureLeft2";
            this.labelPressureLeft2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.labelPressureLeft2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPressureLeft2.Trim = false;
            // 
            // LatencyValueTextLShort
            // 
            resources.ApplyResources(this.LatencyValueTextLShort, "LatencyValueTextLShort");
            this.LatencyValueTextLShort.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.LatencyValueTextLShort.ForeColor = System.Drawing.Color.Black;
            this.LatencyValueTextLShort.Name = "LatencyValueTextLShort";
            this.LatencyValueTextLShort.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.LatencyValueTextLShort.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LatencyValueTextLShort.Trim = false;
            // 
            // stimulusTextShort
            // 
            resources.ApplyResources(this.stimulusTextShort, "stimulusTextShort");
            this.stimulusTextShort.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.stimulusTextShort.ForeColor = System.Drawing.Color.Black;
            this.stimulusTextShort.Name = "stimulusTextShort";
            this.stimulusTextShort.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.stimulusTextShort.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusTextShort.RoundCorners = ZALNERO.Common.UI.Corners.BottomLeftCorner;
            this.stimulusTextShort.Trim = false;
            // 
            // LevelLabel2
            // 
            resources.ApplyResources(this.LevelLabel2, "LevelLabel2");
            this.LevelLabel2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.LevelLabel2.ForeColor = System.Drawing.Color.Black;
            this.LevelLabel2.Name = "LevelLabel2";
            this.LevelLabel2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Frame;
            this.LevelLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LevelLabel2.Trim = false;
            // 
            // LatencyTemplateControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            resources.ApplyResources(this, "$this");
            this.Name = "LatencyTemplateControl";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel3;
        private ZALNERO.Common.UI.Label LatencyValueLabel;
        private ZALNERO.Common.UI.Label LatencyValueText;
        private ZALNERO.Common.UI.Label stimulusLabel;
        private ZALNERO.Common.UI.Label stimulusText;
        private ZALNERO.Common.UI.Label PressureLabel;
        private ZALNERO.Common.UI.Label PressureText;
        private ZALNERO.Common.UI.Label leveText;
        private ZALNERO.Common.UI.Label levelLabel;
        private ZALNERO.Common.UI.Label label2;
        private ZALNERO.Common.UI.Label label5;
        private ZALNERO.Common.UI.Label PresurreLabel2;
        private ZALNERO.Common.UI.Label LatencyLabel2;
        private ZALNERO.Common.UI.Label StimulusLabelText2;
        private ZALNERO.Common.UI.Label PressureLabelValue2;
        private ZALNERO.Common.UI.Label LatencyLabelValue2;
        private ZALNERO.Common.UI.Label StimulusLabelValue2;
        private ZALNERO.Common.UI.Label LevelLabelValue2;
        private ZALNERO.Common.UI.Label labelLevelTextt2;
        private ZALNERO.Common.UI.Label labelPressureLeft2;
        private ZALNERO.Common.UI.Label LatencyValueTextLShort;
        private ZALNERO.Common.UI.Label stimulusTextShort;
        private ZALNERO.Common.UI.Label LevelLabel2;
    }
}
