/*
 * Gives the standard's calibration data for a transducer type fitted on an output: one starting
 * level, or every entry at once.
 */
using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The abris standard of an instrument.
    /// </summary>
    public interface IAbrisStandard
    {
        double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency);

        IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer);
    }
}
