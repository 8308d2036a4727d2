/*
 * Holds the simulation mode flag and raises SimulationModeChanged with a bool flag.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void SimulationModeChangedDelegate(bool simulationmode);

    public interface ISimulationModeControl
    {
        bool IsSimulationMode { get; set; }

        event SimulationModeChangedDelegate SimulationModeChanged; 
    }
}
