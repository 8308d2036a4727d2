/*
 * Holds the settings of a perforated Eustachian tube test that starts from a set pressure and runs
 * for a set duration, reporting results and the time and pressure at which the tube opens and
 * closes.
 */
namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The etf perforated measurement of an instrument.
    /// </summary>
    public interface IEtfPerforatedMeasurement : IMeasurement
    {
        double StartPressure { get; set; }

        int Duration { get; set; }

        /// <summary>
        /// The one method this interface declares.
        /// </summary>
        void Pause();

        event NewEtfPerforatedMeasurementDelegate NewMeasurement;

        event EustaticTubeOpenDelegate EustaticTubeOpen;

        event EustaticTubeClosedDelegate EustaticTubeClosed;

        bool AutoStart { get; set; }

        bool ForcedStart { get; set; }
    }
}
