/*
 * Looks up standard calibration levels and entries for a transducer on an output.
 */
using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The impedance standard of an instrument.
    /// </summary>
    public interface IImpedanceStandard
    {
        /// <summary>
        /// TransducerType and OutputTransducer resolve to this namespace's enums, not the
        /// GeneralHardware.Common ones.
        /// </summary>
        double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency);

        IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer);
    }
}
