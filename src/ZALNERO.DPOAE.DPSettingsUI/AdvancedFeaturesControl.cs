/*
 * Wraps the designer's sliders, tolerance box and check boxes, and exposes their states as
 * read-only properties converted to settings values. Callers load stored settings through
 * SetValues, which suppresses notifications and clears IsDirty. After that, each user edit goes
 * through its handler to OnHasChanged, which marks the control dirty and raises PropertyChanged.
 * Caption and tooltip texts come from resource strings at construction.
 */
using ZALNERO.SuiteCommon.SuiteResources;
using System;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public partial class AdvancedFeaturesControl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True only while SetValues assigns control values, so the change handlers those
        /// assignments trigger raise no events and leave IsDirty untouched.
        /// </summary>
        bool initializing;

        public int Relation => sliderRelation.Value;
        public DPCommon.EarPressureType DpPressureType => checkBoxAmbientPressure.Checked ? EarPressureType.Ambient : EarPressureType.None;
        /// <summary>
        /// The slider stores hundredths: the designer default 122 reads as 1.22, and its range
        /// 110–136 maps to 1.10–1.36.
        /// </summary>
        public double Ratio => Math.Round(sliderRatio.Value / 100.0, 2);
        public int Tolerance => (int)numericUpDownTolerance.Value;
        public bool DisableMicrophoneCompensation => !checkBoxMicrophoneCompensation.Checked;
        public bool ForcedStart => checkBoxForcedStart.Checked;
        public bool IsDirty { get; set; }

        bool hasPressure;
        /// <summary>
        /// Only toggles the check box's visibility. DpPressureType still reads the hidden box's
        /// Checked state.
        /// </summary>
        public bool HasPressure
        {
            get => hasPressure;
            set
            {
                hasPressure = value;
                checkBoxAmbientPressure.Visible = hasPressure;
            }
        }


        public AdvancedFeaturesControl()
        {
            InitializeComponent();
            UpdateResources();
            IsDirty = false;
            // Runs after InitializeComponent, so it replaces the designer's DarkRed background.
            BackColor = Color.Transparent;
        }


        void UpdateResources()
        {
            labelRelation.Text = DPOAE.DPCommon.Properties.Resources.RelationL1L2;
            labelRatio.Text = DPOAE.DPCommon.Properties.Resources.RatioF2F1;
            labelTolerance.Text = DPOAE.DPCommon.Properties.Resources.LevelTolerance;
            label1.Text = SuiteCommon.SuiteResources.Properties.Resources.dB;
            checkBoxAmbientPressure.Text = DPCommon.Properties.Resources.MeasureAtAmbientPressure;
            checkBoxMicrophoneCompensation.Text = DPCommon.Properties.Resources.UseMicrophoneCompensation;
            checkBoxForcedStart.Text = DPCommon.Properties.Resources.String_DPSettings_OverrideInEar;
            toolTip1.SetToolTip(checkBoxForcedStart, SuiteCommon.SuiteResources.Properties.Resources.String_ForcedStartTooltip);
            toolTip1.SetToolTip(numericUpDownTolerance, DPCommon.Properties.Resources.ToolTip_ToleranceLevels);
        }


        void sliderRelation_ValueChanged(object sender, EventArgs e)
        {
            labelRelationValue.Text = String.Format(this.sliderRelation.Value.ToString() + " " + SuiteCommon.SuiteResources.Properties.Resources.dB);
            OnHasChanged(new PropertyChangedEventArgs("Relation"));
        }

        void sliderRatio_ValueChanged(object sender, EventArgs e)
        {
            // Invariant culture keeps the separator a dot whatever the UI culture, e.g. "1.22".
            labelRatioValue.Text = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", Ratio);
            OnHasChanged(new PropertyChangedEventArgs("Ratio"));
        }

        void checkBoxAmbientPressure_CheckedChanged(object sender, EventArgs e)
        {
            OnHasChanged(new PropertyChangedEventArgs("AmbientPressure"));
        }

        void checkBoxMicrophoneCompensation_CheckedChanged(object sender, EventArgs e)
        {
            OnHasChanged(new PropertyChangedEventArgs("MicrophoneCompensation"));
        }

        void checkBoxForcedStart_CheckedChanged(object sender, EventArgs e)
        {
            OnHasChanged(new PropertyChangedEventArgs("ForcedStart"));
        }

        void numericUpDownTolerance_ValueChanged(object sender, EventArgs e)
        {
            OnHasChanged(new PropertyChangedEventArgs("Tolerance"));
        }

        public void SetValues(int relation, double ratio, DPCommon.EarPressureType pressuretype, int tolerance, bool disableMicrophoneCompensation, bool forcedstart)
        {
            initializing = true;
            this.sliderRelation.Value = relation;
            // Converts back to hundredths, e.g. 1.22 becomes 122, the inverse of the Ratio getter.
            this.sliderRatio.Value = (int)Math.Round(ratio * 100.0);
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its designer
            // range of 1 to 10.
            this.numericUpDownTolerance.Value = tolerance;
            checkBoxAmbientPressure.Checked = pressuretype == DPCommon.EarPressureType.Ambient;
            checkBoxMicrophoneCompensation.Checked = !disableMicrophoneCompensation;
            checkBoxForcedStart.Checked = forcedstart;
            // Clears any dirty state left by earlier user edits, so the control starts clean with
            // the loaded values.
            IsDirty = false;
            initializing = false;
        }

        protected virtual void OnHasChanged(PropertyChangedEventArgs e)
        {
            // Both the dirty flag and the event depend on a subscriber being attached. Without
            // one, user edits leave IsDirty false.
            if (PropertyChanged != null && !initializing)
            {
                IsDirty = true;
                PropertyChanged(this, e);
            }
        }
    }
}
