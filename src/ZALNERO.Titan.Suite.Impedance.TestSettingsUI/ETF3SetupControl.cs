using System;
using System.Windows.Forms;

using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Set up the ETF3 test.
    /// </summary>
    public partial class ETF3SetupControl : ZALNERO.Common.UI.IaUserControl, SetupFormInterface
    {
        readonly ETF3Settings etfTubeSettings;
        /// <summary>
        /// False while the constructor loads stored values, so events raised by loading leave
        /// settingsChanged false.
        /// </summary>
        readonly bool doneInitializing;
        bool settingsChanged;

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
        /// <param name="etfTSettings">Settings to use.</param>
        public ETF3SetupControl(TestSettings etfTSettings)
        {
            InitializeComponent();
            etfTubeSettings = (ETF3Settings)etfTSettings;
            nameOfSelectedTestTextBox.Text = etfTSettings.TestName;
            SetupUserInterface();
            // Must stay after the name and duration are loaded; set earlier, loading them would
            // count as a user edit.
            doneInitializing = true;
            UpdateResources();
        }

        private void UpdateResources()
        {
            nameOfSelectedTestLabel.Text = global::ImpCommon.Properties.Resources.String_SetupTestName;
            groupBox1.Text = global::ImpCommon.Properties.Resources.StringETFSetupTestSequence;
            label3.Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringPause;
            instructionButton.Text = global::ImpCommon.Properties.Resources.StringInstruction;
            groupBox2.Text = global::ImpCommon.Properties.Resources.StringETF3SetupParameters;
        }

        private void PropertyChanged()
        {
            if (doneInitializing == false)
                return;

            // Handlers run before settingsChanged is set, so ControlChanged read inside a handler
            // still returns the earlier state.
            TestPropertyChangedEvent?.Invoke(this, null);
            settingsChanged = true;
        }

        /// <summary>
        /// Rounds to the nearest multiple of rounding, with ties going down: 14 and 15 give 10, and
        /// 16 gives 20. Expects a non-negative value, and the duration scroll bar runs from 10 to
        /// 60.
        /// </summary>
        private int round(int value, int rounding)
        {
            int rest = value % rounding;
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
            testDurationScrollBar.Value = etfTubeSettings.TestDuration;
            testDurationLabel.Text = global::ImpCommon.Properties.Resources.testDuration + " = " + testDurationScrollBar.Value.ToString() + " " + global::ImpCommon.Properties.Resources.shortsec;
        }

        private void testDurationScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // The label shows the value Save will store, rounded to 10 s.
            int roundedValue = round(testDurationScrollBar.Value, 10);
            testDurationLabel.Text = global::ImpCommon.Properties.Resources.testDuration + " = " + roundedValue.ToString() + " " + global::ImpCommon.Properties.Resources.shortsec;
            PropertyChanged();
        }

        private void instructionButton_Click(object sender, EventArgs e)
        {
            // Do not continue if the user did not click with the left mouse button
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            PauseDialog pauseDialog = new PauseDialog(etfTubeSettings.PauseSettings);
            pauseDialog.ShowDialog();
            // Counted as a change however the dialog was closed.
            PropertyChanged();
        }

        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
            // Raised on every text change, including when the name is emptied.
            NameChanged?.Invoke(nameOfSelectedTestTextBox.Text);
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
            // Returns false and writes nothing unless an edit was seen after construction.
            if (settingsChanged == false)
                return false;

            etfTubeSettings.TestName = nameOfSelectedTestTextBox.Text;
            etfTubeSettings.TestDuration = round(testDurationScrollBar.Value, 10);
            return true;
        }

        /// <summary>
        /// Disable the entire user control.
        /// </summary>
        /// <param name="isReadOnly"></param>
        public void SetReadOnly(bool isReadOnly) 
        {
            // Disabling the control also blocks input to every child control.
            this.Enabled = !isReadOnly;
        }
        #endregion
    }
}
