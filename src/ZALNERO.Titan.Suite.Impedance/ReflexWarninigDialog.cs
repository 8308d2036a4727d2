/*
 * A fixed-size modal dialog that shows a reflex threshold and lets the user pick a stimulus
 * intensity before a test runs. The caller builds it with the threshold, the highest allowed level
 * and the test type, and can call SetReflexLevel before showing it. On Load the combo box is
 * filled with levels from 85 up to the maximum in steps of 5, with the stored level preselected.
 * After the dialog closes, GetIntensityLevel returns the chosen level. Run and Stop return OK and
 * Cancel, and Enter and Esc trigger them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteResources;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// Warning dialog shown before running a reflex test at a high stimulus level.
    /// </summary>
    public class ReflexWarninigDialog : GradientForm, IClose
    {
        /// <summary>
        /// The constructor always overwrites this default with its maxLevel argument.
        /// </summary>
        private Int32 maxLevelForStimulus = 80;

        /// <summary>
        /// The level to preselect; it stays 0 unless SetReflexLevel runs before Load, and 0 matches
        /// no entry, so the last entry gets selected.
        /// </summary>
        private Int32 stimulusLevel;

        private TestType testType = TestType.Unknown;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private ZALNERO.Common.UI.GroupBox groupBox1;

        private ZALNERO.Common.UI.Label labelLevel;

        private ZALNERO.Common.UI.Label labelReflexIs;

        private ZALNERO.Common.UI.Label label3;

        private ZALNERO.Common.UI.Label label2;

        private ZALNERO.Common.UI.Button buttonStop;

        private ZALNERO.Common.UI.Button buttonRun;

        private ZALNERO.Common.UI.Label reflexVAlueLabel;

        private ZALNERO.Common.UI.ComboBox IntensitySelectionComboBox;

        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Creates the warning dialog for the given reflex threshold.
        /// </summary>
        /// <param name="reflexLevel">The reflex threshold, or -1 if none was found.</param>
        public ReflexWarninigDialog(Int32 reflexLevel, Int32 maxLevel, TestType testType)
        {
            InitializeComponent();

            this.maxLevelForStimulus = maxLevel;

            this.testType = testType;

            // -1 means no threshold was found, so the label keeps its designer text.
            if (reflexLevel != -1)
            {
                this.reflexVAlueLabel.Text = reflexLevel.ToString();
            }

            UpdateResources();
        }

        private void UpdateResources()
        {
            // Texts set here replace the ones the designer loaded from the form's own resources.
            Text = Resources.String_ReflexWarningDialog;
            labelReflexIs.Text = Resources.String_ReflexWarningDialogReflexLevelIs;
            labelLevel.Text = Resources.StringDecayIntensity;
            buttonRun.Text = SuiteResources.Properties.Resources.Run;
            buttonStop.Text = SuiteResources.Properties.Resources.Stop;
        }

        public void SetReflexLevel(Int32 level)
        {
            stimulusLevel = level;
        }

        /// <summary>
        /// Load passes stimulusLevel as reflexLevel, so the -1 branch runs only when SetReflexLevel
        /// was given -1. Both branches build the same list and choose the same item. Example with
        /// maximum 100: the items are 85, 90, 95, 100; a stored level of 95 selects index 2, and 97
        /// matches nothing, so 100, the last entry, is selected.
        /// </summary>
        private void InitLevelComboBox(Int32 reflexLevel)
        {
            Int32 index = -1;
            if (reflexLevel == -1)
            {
                // If the maximum is below 85 this loop adds nothing, and the fallback then sets
                // SelectedIndex to -1, leaving nothing selected.
                for (Int32 level = 85; level <= this.maxLevelForStimulus; level += 5)
                {
                    IntensitySelectionComboBox.Items.Add(level);

                    if (level == stimulusLevel)
                    {
                        index = IntensitySelectionComboBox.FindStringExact(stimulusLevel.ToString());
                    }
                }

                if (index != -1)
                {
                    IntensitySelectionComboBox.SelectedIndex = index;
                }
                else
                {
                    IntensitySelectionComboBox.SelectedIndex = IntensitySelectionComboBox.Items.Count - 1;
                }
            }
            else
            {
                Int32 maxLevel = this.maxLevelForStimulus;
                for (Int32 level = 85; level <= maxLevel; level += 5)
                {
                    IntensitySelectionComboBox.Items.Add(level);

                    // The search runs after every add, and only the last result counts, once the
                    // list is complete.
                    index = IntensitySelectionComboBox.FindStringExact(stimulusLevel.ToString());
                }

                if (index != -1)
                {
                    IntensitySelectionComboBox.SelectedIndex = index;
                }
                else
                {
                    IntensitySelectionComboBox.SelectedIndex = IntensitySelectionComboBox.Items.Count - 1;
                }
            }
        }

        private void ReflexWarninigDialog_Load(object sender, EventArgs e)
        {
            // This replaces the decay text set by UpdateResources whenever the test type is not
            // Decay.
            if (this.testType == TestType.Decay)
            {
                labelLevel.Text = Resources.StringDecayIntensity;
            }
            else
            {
                labelLevel.Text = Resources.str_LatencyIntensity;
            }

            // The list is built on Load rather than in the constructor, so a level passed to
            // SetReflexLevel after construction still gets preselected.
            InitLevelComboBox(stimulusLevel);
        }

        public Int32 GetIntensityLevel()
        {
            // The selected item is a boxed Int32 from InitLevelComboBox and is read back by way of
            // its string form. This needs a selection, which exists whenever the list holds at
            // least one level.
            return Convert.ToInt32(IntensitySelectionComboBox.SelectedItem.ToString());
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
        }

        public void CloseDialog()
        {
            // Setting OK before closing gives a ShowDialog caller the same result as pressing Run.
            DialogResult = DialogResult.OK;
            buttonRun_Click(null, null);
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexWarninigDialog));
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.reflexVAlueLabel = new ZALNERO.Common.UI.Label();
            this.IntensitySelectionComboBox = new ZALNERO.Common.UI.ComboBox();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.labelLevel = new ZALNERO.Common.UI.Label();
            this.labelReflexIs = new ZALNERO.Common.UI.Label();
            this.buttonStop = new ZALNERO.Common.UI.Button();
            this.buttonRun = new ZALNERO.Common.UI.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = default(ZALNERO.Common.UI.Wrap);
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.reflexVAlueLabel);
            this.groupBox1.Controls.Add(this.IntensitySelectionComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.labelLevel);
            this.groupBox1.Controls.Add(this.labelReflexIs);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // reflexVAlueLabel
            // 
            resources.ApplyResources(this.reflexVAlueLabel, "reflexVAlueLabel");
            this.reflexVAlueLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.reflexVAlueLabel.BorderWidth = 1F;
            this.reflexVAlueLabel.Name = "reflexVAlueLabel";
            this.reflexVAlueLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.reflexVAlueLabel.SubIndicatorItem01 = true;
            this.reflexVAlueLabel.SubText = "";
            this.reflexVAlueLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // IntensitySelectionComboBox
            // 
            this.IntensitySelectionComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.IntensitySelectionComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.IntensitySelectionComboBox.DropDownWidth = 100;
            resources.ApplyResources(this.IntensitySelectionComboBox, "IntensitySelectionComboBox");
            this.IntensitySelectionComboBox.FormattingEnabled = true;
            this.IntensitySelectionComboBox.Name = "IntensitySelectionComboBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.SubIndicatorItem01 = true;
            this.label3.SubText = "";
            this.label3.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelLevel
            // 
            resources.ApplyResources(this.labelLevel, "labelLevel");
            this.labelLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelLevel.BorderWidth = 1F;
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLevel.SubIndicatorItem01 = true;
            this.labelLevel.SubText = "";
            this.labelLevel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelReflexIs
            // 
            resources.ApplyResources(this.labelReflexIs, "labelReflexIs");
            this.labelReflexIs.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelReflexIs.BorderWidth = 1F;
            this.labelReflexIs.Name = "labelReflexIs";
            this.labelReflexIs.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelReflexIs.SubIndicatorItem01 = true;
            this.labelReflexIs.SubText = "";
            this.labelReflexIs.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // buttonStop
            // 
            this.buttonStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonStop.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonStop, "buttonStop");
            this.buttonStop.Name = "buttonStop";
            // 
            // buttonRun
            // 
            this.buttonRun.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonRun.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonRun, "buttonRun");
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // ReflexWarninigDialog
            // 
            this.AcceptButton = this.buttonRun;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonStop;
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReflexWarninigDialog";
            this.Load += new System.EventHandler(this.ReflexWarninigDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
