/*
 * Looks up DPOAE calibration data by transducer and output. It returns either every
 * CalibrationInfo entry, one entry for a signal and frequency, or only that entry's starting
 * level.
 */
using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The dpoae standard of an instrument.
    /// </summary>
    public interface IDpoaeStandard
    {
        double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency);

        IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer);

        CalibrationInfo GetCalibrationInfo(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency);
    }
}
