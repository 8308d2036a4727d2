using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// A view of the impedance module that follows the tests of the session: the main screen and
    /// the test controls subscribe to the test observer with these methods.
    /// </summary>
    public interface ISessionObserver
    {
        /// <summary>The measurement of a test has started.</summary>
        void OnStartTest(int testIndex, int subIndex);

        /// <summary>A sub-test (a reflex row, a sweep) of a test has started.</summary>
        void OnSubTestStart(int testIndex, int subIndex);

        /// <summary>New data of the test has arrived.</summary>
        void OnDataReady(int testIndex);

        /// <summary>The test has ended.</summary>
        void OnTestDone(int testIndex, int subIndex);

        /// <summary>A sub-test has ended.</summary>
        void OnSubTestDone(int subIndex);

        /// <summary>Another test was selected.</summary>
        void OnTestChange(int testIndex);

        /// <summary>The control is set up for the loaded protocol.</summary>
        void InitializeUsercontrol();

        /// <summary>The test asks the operator before it goes on; value tells why.</summary>
        void DoPause(int testIndex, int subtest, int value);

        /// <summary>The module closes.</summary>
        void OnClose();

        /// <summary>The settings of a test have changed.</summary>
        void OnSettingsChanged(int testIndex, int subIndex);

        /// <summary>The tested ear has changed.</summary>
        void OnChangeSelectedEar(EarSide side);

        /// <summary>The test is shown.</summary>
        void Activate(int testIndex);

        /// <summary>The test is no longer shown.</summary>
        void Deactivate();

        /// <summary>Manual control was switched on or off.</summary>
        void SetManualMode(bool isManual);

        /// <summary>The test of the given index is selected.</summary>
        void SetTestIndex(int testIndex);

        /// <summary>A message of the test logic (new points, labels, levels) for the views.</summary>
        void SendMessageToControls(object obj);

        /// <summary>The test warns about a level; the operator chooses how it goes on.</summary>
        void ShowWarning(int subIndex, string text, int level);

        /// <summary>The data of a sub-test was cleared.</summary>
        void ClearControl(int testIndex, int subIndex);

        /// <summary>A pressure measurement of a manual test is complete.</summary>
        void OnPressureMeasurementReady(int testIndex, int subIndex);

        /// <summary>The settings were set back.</summary>
        void ResetSettings();
    }
}
