using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    /// <summary>
    /// Whether the suite runs on simulated hardware; a change is announced to the subscribers.
    /// </summary>
    public class SimulationModeControl : ISimulationModeControl
    {
        private bool isSimulationMode;

        public event SimulationModeChangedDelegate SimulationModeChanged;

        public bool IsSimulationMode
        {
            get => isSimulationMode;
            set
            {
                if (isSimulationMode == value)
                {
                    return;
                }

                isSimulationMode = value;
                SimulationModeChanged?.Invoke(value);
            }
        }
    }
}
