using System;
using System.Windows.Forms;

using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Set up the ETF2 test.
    /// </summary>
    public partial class ETF2SetupControl : ZALNERO.Common.UI.IaUserControl, SetupFormInterface
    {
        readonly ETF2Settings etf2Settings;
        /// <summary>
        /// Stays false while the constructor loads stored values, so the change events that loading
        /// raises do not mark the settings as edited.
        /// </summary>
        readonly bool doneInitializing;
        bool settingsChanged;
        /// <summary>
        /// Start pressure step used both for the label and for the saved value.
        /// </summary>
        const int Scrollround = 25;

        /// <summary>
        /// Notification that the name of the test has been changed.
        /// </summary>
        public event NameChangedDelegate NameChanged;

        /// <summary>
        /// Notification that a property has changed that could cause a new error message to appear.
        /// </summary>
        public event EventHandler TestPropertyChangedEvent;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="etfPSettings">Settings to use.</param>
        public ETF2SetupControl(TestSettings etfPSettings)
        {
            InitializeComponent();
            // Throws InvalidCastException unless the settings are ETF2Settings. Save writes back
            // into this same object.
            etf2Settings = (ETF2Settings)etfPSettings;
            nameOfSelectedTesttextBox.Text = etf2Settings.TestName;
            SetupUserInterface();
            // Must come after the name and scroll values are loaded; set earlier, loading them
            // would count as a user edit.
            doneInitializing = true;
            UpdateResources();
        }

        private void UpdateResources()
        {
            label2.Text = global::ImpCommon.Properties.Resources.String_SetupTestName;
            groupBox3.Text = global::ImpCommon.Properties.Resources.StringETFSetupTestSequence;
            label3.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringPause;
            instructionButton.Text = global::ImpCommon.Properties.Resources.StringInstruction;
            groupBox2.Text = global::ImpCommon.Properties.Resources.StringETF2SetupParameters;
        }

        private void PropertyChanged()
        {
            if (doneInitializing == false)
                return;

            // Handlers run before settingsChanged is set, so ControlChanged called from a handler
            // still returns the earlier state.
            TestPropertyChangedEvent?.Invoke(this, null);
            settingsChanged = true;
        }

        /// <summary>
        /// Rounds to the nearest multiple of rounding, with ties going down. For -37 and 25: rest
        /// -12 becomes 13, result -50, midpoint -38, so -25 is returned. 62 gives 50 and 63 gives
        /// 75.
        /// </summary>
        private int round(int value, int rounding)
        {
            int rest = value % rounding;
            // C# % keeps the sign of value, so shifting rest into 0..rounding-1 makes result the
            // lower multiple for negative pressures too.
            if (rest < 0)
                rest += rounding;
            int result, resultPlusRounding;
            float midpoint;

            result = value - rest;
            resultPlusRounding = result + rounding;
            midpoint = result + (rounding / 2);
            if (value > midpoint)
            {
                return resultPlusRounding;
            }
            else
            {
                return result;
            }
        }

        private void SetupUserInterface()
        {
            startPressureScrollBar.Value = etf2Settings.StartPressure;
            testDurationScrollBar.Value = etf2Settings.TestDuration;

            testDurationLabel.Text = global::ImpCommon.Properties.Resources.testDuration + " = " + testDurationScrollBar.Value.ToString() + " " + global::ImpCommon.Properties.Resources.shortsec;
            startPressureLabel.Text = global::ImpCommon.Properties.Resources.startPressure + " = " + startPressureScrollBar.Value.ToString() + " " + global::ImpCommon.Properties.Resources.StringDapa;
        }

        private void instructionButton_Click(object sender, EventArgs e)
        {
            // Do not continue if the user did not click with the left mouse button
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            PauseDialog pauseDialog = new PauseDialog(etf2Settings.PauseSettings);
            pauseDialog.ShowDialog();
            // Counted as a change however the dialog was closed.
            PropertyChanged();
        }

        private void startPressureScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // The label shows the same rounded value that Save stores, not the raw scroll
            // position.
            int roundedValue = round(startPressureScrollBar.Value, Scrollround);
            startPressureLabel.Text = global::ImpCommon.Properties.Resources.startPressure + " = " + roundedValue.ToString() + " " + global::ImpCommon.Properties.Resources.StringDapa;

            PropertyChanged();
        }

        private void testDurationScrollBar_ValueChanged(object sender, EventArgs e)
        {
            testDurationLabel.Text = global::ImpCommon.Properties.Resources.testDuration + " = " + testDurationScrollBar.Value.ToString() + " " + global::ImpCommon.Properties.Resources.shortsec;
            PropertyChanged();
        }

        private void nameOfSelectedTesttextBox_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
            // Raised on every text change, including when the name is emptied.
            NameChanged?.Invoke(nameOfSelectedTesttextBox.Text);
        }

        #region SetupForm Members

        /// <summary>
        /// True if the control has been changed since the control was initialized, or that Save has been called.
        /// </summary>
        /// <returns>True if settings could have changed.</returns>
        public bool ControlChanged()
        {
            return settingsChanged;
        }

        /// <summary>
        /// Are the settings ok, can the dialog be closed?
        /// </summary>
        /// <returns>True if the settings are valid.</returns>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Save the settings.
        /// </summary>
        /// <returns>True if the settings was saved.</returns>
        public bool Save()
        {
            // Nothing is written unless an edit was seen after construction.
            if (settingsChanged == false)
                return false;

            etf2Settings.TestName = nameOfSelectedTesttextBox.Text;
            etf2Settings.StartPressure = round(startPressureScrollBar.Value, Scrollround);
            // Duration is stored in 30 s steps: 45 gives 30 and 46 gives 60.
            etf2Settings.TestDuration = round(testDurationScrollBar.Value, 30);
            return true;
        }

        /// <summary>
        /// Disable the entire user control.
        /// </summary>
        /// <param name="isReadOnly"></param>
        public void SetReadOnly(bool isReadOnly) 
        {
            this.Enabled = !isReadOnly;
        }
        #endregion
    }
}
