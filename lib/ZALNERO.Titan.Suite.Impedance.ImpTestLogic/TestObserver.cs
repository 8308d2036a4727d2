using System;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The one hub between the impedance tests and their views: a test reports its progress here
    /// and every subscribed view (an <see cref="ISessionObserver"/>) receives it through the
    /// events. The events are raised on the caller's thread, the hardware's included; the views
    /// marshal to their own thread.
    /// </summary>
    public sealed class TestObserver
    {
        private static readonly TestObserver instance = new TestObserver();

        private TestObserver()
        {
        }

        /// <summary>
        /// The single observer of the module.
        /// </summary>
        public static TestObserver Instance
        {
            get { return instance; }
        }

        public event Action<int, int> OnStartTest;

        public event Action<int, int> OnStartSubTest;

        public event Action<int> OnDataReady;

        public event Action<int, int> OnTestDone;

        public event Action<int> OnSubTestDone;

        public event Action<int> OnTestChange;

        public event Action OnInitializeUsercontrol;

        public event Action<int, int, int> OnPause;

        public event Action OnClose;

        public event Action<int, int> OnSettingsChanged;

        public event Action<EarSide> OnEarChange;

        public event Action<int> OnActivate;

        public event Action OnDeactivate;

        public event Action<bool> OnSetManualMode;

        public event Action<int> OnSetTestIndex;

        public event Action<object> OnSendMessageToControl;

        public event Action<int, string, int> OnShowWarning;

        public event Action<int, int> OnClearControl;

        public event Action<int, int> OnPressureMeasurementReady;

        public event Action OnResetSettings;

        /// <summary>The measurement of the test has started.</summary>
        public void StartTest(int testIndex, int subIndex)
        {
            OnStartTest?.Invoke(testIndex, subIndex);
        }

        /// <summary>A sub-test of the test has started.</summary>
        public void SubTestStart(int testIndex, int subIndex)
        {
            OnStartSubTest?.Invoke(testIndex, subIndex);
        }

        /// <summary>New data of the test is in its test data.</summary>
        public void DataReady(int testIndex)
        {
            OnDataReady?.Invoke(testIndex);
        }

        /// <summary>The test has ended.</summary>
        public void TestDone(int testIndex, int subIndex)
        {
            OnTestDone?.Invoke(testIndex, subIndex);
        }

        /// <summary>A sub-test has ended; the logic starts the next one.</summary>
        public void SubTestDone(int subIndex)
        {
            OnSubTestDone?.Invoke(subIndex);
        }

        /// <summary>Another test was selected.</summary>
        public void TestChange(int testIndex)
        {
            OnTestChange?.Invoke(testIndex);
        }

        /// <summary>The views set themselves up for the loaded protocol.</summary>
        public void InitializeUsercontrol()
        {
            OnInitializeUsercontrol?.Invoke();
        }

        /// <summary>The test waits for the operator; value tells why.</summary>
        public void DoPause(int testIndex, int subtest, int value)
        {
            OnPause?.Invoke(testIndex, subtest, value);
        }

        /// <summary>The module closes.</summary>
        public void Close()
        {
            OnClose?.Invoke();
        }

        /// <summary>The settings of a test have changed.</summary>
        public void SettingsChanged(int testIndex, int subIndex)
        {
            OnSettingsChanged?.Invoke(testIndex, subIndex);
        }

        /// <summary>The tested ear has changed.</summary>
        public void ChangeSelectedEar(EarSide side)
        {
            OnEarChange?.Invoke(side);
        }

        /// <summary>The test is shown.</summary>
        public void Activate(int testIndex)
        {
            OnActivate?.Invoke(testIndex);
        }

        /// <summary>The test is no longer shown.</summary>
        public void Deactivate()
        {
            OnDeactivate?.Invoke();
        }

        /// <summary>Manual control was switched on or off.</summary>
        public void SetManualMode(bool isManual)
        {
            OnSetManualMode?.Invoke(isManual);
        }

        /// <summary>The test of the given index is selected.</summary>
        public void SetTestIndex(int testIndex)
        {
            OnSetTestIndex?.Invoke(testIndex);
        }

        /// <summary>Passes a message of the test logic to the views.</summary>
        public void SendMessageToControl(object message)
        {
            OnSendMessageToControl?.Invoke(message);
        }

        /// <summary>The test warns about a level.</summary>
        public void ShowWarning(int subIndex, string text, int level)
        {
            OnShowWarning?.Invoke(subIndex, text, level);
        }

        /// <summary>The data of a sub-test was cleared.</summary>
        public void ClearControl(int testIndex, int subIndex)
        {
            OnClearControl?.Invoke(testIndex, subIndex);
        }

        /// <summary>A pressure measurement of a manual test is complete.</summary>
        public void PressureMeasurementReady(int testIndex, int subIndex)
        {
            OnPressureMeasurementReady?.Invoke(testIndex, subIndex);
        }

        /// <summary>The settings were set back.</summary>
        public void ResetSettings()
        {
            OnResetSettings?.Invoke();
        }
    }
}
