/*
 * Lets the user pick a stimulus intensity from a list built from the measured reflex threshold and
 * the stimulus maximum, then returns the choice as a number. The constructor stores the threshold,
 * maximum and test type and sets fixed texts. The Load handler then sets the level label, shows
 * the threshold and fills the list, so the list is empty until the form loads. A caller may call
 * SetDescription to replace the threshold readout with its own text, reads the result with
 * GetIntensityLevel after the dialog closes, and can close it from outside with CloseDialog, which
 * reports OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteResources;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Windows.Forms;
using ImpCommon;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// Dialog for selecting the stimulus intensity of a reflex decay or latency test.
    /// </summary>
    public class ReflexIntensitySelectionDialog : GradientForm, IClose
    {
        /// <summary>
        /// Measured threshold, or -1 when none was found; -1 leaves the value label with its
        /// designer text and makes the list default to 90.
        /// </summary>
        private readonly Int32 reflexLevel;

        /// <summary>
        /// Highest level placed in the list, and also the cap on the default derived from the
        /// threshold.
        /// </summary>
        private readonly Int32 maxLevelForStimulus;

        /// <summary>
        /// Lowest level offered in the list; entries run from here up to the maximum in steps of 5.
        /// </summary>
        private const Int32 MinimumReflexLevel = 50;

        /// <summary>
        /// Only decides whether the level label shows the decay or the latency wording.
        /// </summary>
        private readonly TestType testType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private ZALNERO.Common.UI.GroupBox groupBox1;

        private ZALNERO.Common.UI.Button OKButton;

        private ZALNERO.Common.UI.Button buttonCancel;

        private ZALNERO.Common.UI.ComboBox IntensitySelectionComboBox;

        private ZALNERO.Common.UI.Label label3;

        private ZALNERO.Common.UI.Label labelLevel;

        /// <summary>
        /// Hidden until SetDescription makes it visible and fills it.
        /// </summary>
        private ZALNERO.Common.UI.Label labelReflexNotFound;

        private ZALNERO.Common.UI.Label reflexVAlueLabel;

        private ZALNERO.Common.UI.Label labelRTdBHL;

        private ZALNERO.Common.UI.Label labelReflexthreshold;

        /// <summary>
        /// Creates the dialog for choosing the stimulus intensity, based on the measured reflex threshold.
        /// </summary>
        /// <param name="reflexLevel">The reflex threshold, or -1 if none was found.</param>
        public ReflexIntensitySelectionDialog(Int32 reflexLevel, Int32 maxLevel, TestType testType, String stimulusAsText)
        {
            // Must run first, since the lines below write to the controls it creates.
            InitializeComponent();

            this.reflexLevel = reflexLevel;

            this.maxLevelForStimulus = maxLevel;

            this.testType = testType;

            // The stimulus text is inserted into the localized caption format of the group box.
            this.groupBox1.Text = String.Format(Resources.str_Intensityofstimulus, stimulusAsText);

            UpdateResources();
        }

        private void UpdateResources()
        {
            Text = Resources.String_ReflexIntensityDialogIntensitySelection;
            labelReflexthreshold.Text = Resources.String_ReflexIntensityDialogThresholdIs;
            // Load replaces this with the decay or latency wording, so this text only shows until
            // the form loads.
            labelLevel.Text = Resources.StringDecayIntensity;
            OKButton.Text = SuiteResources.Properties.Resources.OkButton;
            buttonCancel.Text = SuiteResources.Properties.Resources.CancelButton;
        }

        /// <summary>
        /// Fills the list from MinimumReflexLevel to the maximum in steps of 5 and picks a default.
        /// With no threshold (-1) the default is 90, or the first entry when 90 is not offered. If
        /// the maximum is below 50 the list stays empty and nothing is selected.
        /// </summary>
        private void InitLevelComboBox(Int32 reflexlevel)
        {
            Int32 index = -1;
            if (reflexlevel == -1)
            {
                for (Int32 level = MinimumReflexLevel; level <= this.maxLevelForStimulus; level += 5)
                {
                    IntensitySelectionComboBox.Items.Add(level);

                    // The list offers 90 only when the maximum is at least 90; because the steps
                    // start at 50, 90 falls on the grid.
                    if (level == 90)
                    {
                        index = IntensitySelectionComboBox.FindStringExact(@"90");
                    }
                }

                if (index != -1)
                {
                    IntensitySelectionComboBox.SelectedIndex = index;
                }
                else if (IntensitySelectionComboBox.Items.Count > 0)
                {
                    IntensitySelectionComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                // Default is threshold plus 10, capped at the maximum. Example: threshold 80 gives
                // 90; threshold 95 with maximum 100 gives 100.
                Int32 guessLevel = reflexLevel + 10;

                if (this.maxLevelForStimulus < guessLevel)
                {
                    guessLevel = this.maxLevelForStimulus;
                }

                // When the maximum is below 50 this loop adds nothing and index stays -1, so the
                // default goes to the else branch and becomes the only entry.
                for (Int32 level = MinimumReflexLevel; level <= this.maxLevelForStimulus; level += 5)
                {
                    IntensitySelectionComboBox.Items.Add(level);

                    // Each search overwrites index, so only the one after the last Add counts.
                    index = IntensitySelectionComboBox.FindStringExact(guessLevel.ToString());
                }

                // A default of 50 or more on the 5-step grid is found here. For example, threshold
                // 80 gives 90, at index 8 because (90 - 50) / 5 = 8. A default below 50, such as
                // 40 from threshold 30, is never in the list and is inserted instead.
                if (index != -1)
                {
                    IntensitySelectionComboBox.SelectedIndex = index;
                }
                else
                {
                    // A default off the 5-step grid, such as 93 from a threshold of 83, is added
                    // at the top of the list and selected.
                    IntensitySelectionComboBox.Items.Insert(0, guessLevel);
                    IntensitySelectionComboBox.SelectedIndex = 0;
                }
            }
        }

        private void ReflexIntensitySelectionDialog_Load(object sender, EventArgs e)
        {

            // Overrides the decay text set by UpdateResources when the test is not a decay test.
            labelLevel.Text = testType == TestType.Decay
                                  ? Resources.StringDecayIntensity
                                  : Resources.str_LatencyIntensity;

            // With no threshold (-1) the value label keeps its designer text.
            if (reflexLevel != -1)
            {
                this.reflexVAlueLabel.Text = Convert.ToString(reflexLevel);
            }

            // Runs on Load, after the constructor has stored the threshold and maximum.
            InitLevelComboBox(reflexLevel);
        }

        /// <summary>
        /// Parses the selected item's text back to a number; an item must be selected.
        /// </summary>
        public Int32 GetIntensityLevel()
        {
            // Items are added as Int32 values, so the text round trip returns the same number. The
            // list is filled and selected only on Load, so this has a selected item only after the
            // dialog has been shown.
            return Convert.ToInt32(IntensitySelectionComboBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Hides the threshold readout and shows the given text in the not-found label instead.
        /// </summary>
        public void SetDescription(string text)
        {
            // Hides all three threshold labels together so that no empty threshold readout is left
            // beside the description text.
            labelReflexthreshold.Visible = false;
            reflexVAlueLabel.Visible = false;
            labelRTdBHL.Visible = false;
            labelReflexNotFound.Visible = true;
            labelReflexNotFound.Text = text;
        }

        /// <summary>
        /// Sets OK before closing so a caller of ShowDialog sees OK rather than Cancel.
        /// </summary>
        public void CloseDialog()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only when disposing is true; base.Dispose runs
            // in both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexIntensitySelectionDialog));
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.labelReflexNotFound = new ZALNERO.Common.UI.Label();
            this.reflexVAlueLabel = new ZALNERO.Common.UI.Label();
            this.IntensitySelectionComboBox = new ZALNERO.Common.UI.ComboBox();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.labelRTdBHL = new ZALNERO.Common.UI.Label();
            this.labelLevel = new ZALNERO.Common.UI.Label();
            this.labelReflexthreshold = new ZALNERO.Common.UI.Label();
            this.OKButton = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = default(ZALNERO.Common.UI.Wrap);
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.labelReflexNotFound);
            this.groupBox1.Controls.Add(this.reflexVAlueLabel);
            this.groupBox1.Controls.Add(this.IntensitySelectionComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.labelRTdBHL);
            this.groupBox1.Controls.Add(this.labelLevel);
            this.groupBox1.Controls.Add(this.labelReflexthreshold);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelReflexNotFound
            // 
            this.labelReflexNotFound.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelReflexNotFound.BorderWidth = 1F;
            resources.ApplyResources(this.labelReflexNotFound, "labelReflexNotFound");
            this.labelReflexNotFound.Name = "labelReflexNotFound";
            this.labelReflexNotFound.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelReflexNotFound.SubIndicatorItem01 = true;
            this.labelReflexNotFound.SubText = "";
            this.labelReflexNotFound.SubTextColor = System.Drawing.Color.DarkGray;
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
            // labelRTdBHL
            // 
            resources.ApplyResources(this.labelRTdBHL, "labelRTdBHL");
            this.labelRTdBHL.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRTdBHL.BorderWidth = 1F;
            this.labelRTdBHL.Name = "labelRTdBHL";
            this.labelRTdBHL.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRTdBHL.SubIndicatorItem01 = true;
            this.labelRTdBHL.SubText = "";
            this.labelRTdBHL.SubTextColor = System.Drawing.Color.DarkGray;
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
            // labelReflexthreshold
            // 
            resources.ApplyResources(this.labelReflexthreshold, "labelReflexthreshold");
            this.labelReflexthreshold.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelReflexthreshold.BorderWidth = 1F;
            this.labelReflexthreshold.Name = "labelReflexthreshold";
            this.labelReflexthreshold.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelReflexthreshold.SubIndicatorItem01 = true;
            this.labelReflexthreshold.SubText = "";
            this.labelReflexthreshold.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // ReflexIntensitySelectionDialog
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReflexIntensitySelectionDialog";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ReflexIntensitySelectionDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
