using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using TestStatus = ZALNERO.TEOAE.TECommon.TestStatus;

namespace ZALNERO.TEOAE.TEMainUI
{
    /// <summary>
    /// The TE screen's sessions, norm data and pressure choice.
    /// </summary>
    public partial class TEMainUI
    {
        /// <summary>
        /// The client's stored TE sessions, newest first.
        /// </summary>
        private IEnumerable<ISession> GetSessionList()
        {
            if (suiteControl?.Database?.SelectedPatient == null)
            {
                return Enumerable.Empty<ISession>();
            }

            return Tools.GetSessions(suiteControl.Database, ModuleId).ToList();
        }

        /// <summary>
        /// Draws the norm data sheet chosen last with the results.
        /// </summary>
        private void InitializeNormData()
        {
            testManager.NormDataGuid = Properties.Settings.Default.SelectedNormDataSetGuid;
            echoView1.SetNormData(testManager.GetNormData(string.Empty));
        }

        /// <summary>
        /// Shows the pressure the test on screen is (to be) measured at, where the instrument can
        /// measure at another pressure than the ambient one.
        /// </summary>
        private void UpdatePressureControls(object sender)
        {
            TestSettings settings = CurrentTestSettings();
            if (settings == null)
            {
                return;
            }

            UpdatePressureVisability(testManager.CurrentTestIndex);
            UpdatePressureButtonCheck(settings.MeasureAtAmbPressure);
            UpdatePressureButtonsEnable();
            ValidatePressureLicense();
        }

        /// <summary>
        /// The pressure can be chosen for the current session while no test runs.
        /// </summary>
        private void UpdatePressureButtonsEnable()
        {
            bool enabled = configuration.HasPressure && IsCurrentSessionSelected() && testManager.TestStatus == TestStatus.Ended;
            radioButtonAmbient.Enabled = enabled;
            radioButtonPeak.Enabled = enabled;
        }

        private void radioButtonAmbientPressure_Click(object sender, System.EventArgs e)
        {
            SetMeasureAtAmbientPressure(true);
        }

        private void radioButtonPeakPressure_Click(object sender, System.EventArgs e)
        {
            SetMeasureAtAmbientPressure(false);
        }

        private void SetMeasureAtAmbientPressure(bool ambient)
        {
            TestSettings settings = CurrentTestSettings();
            if (settings == null || !IsCurrentSessionSelected())
            {
                return;
            }

            settings.MeasureAtAmbPressure = ambient;
            UpdatePressureControls(null);
        }
    }
}
