using System;
using System.Numerics;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The wide band calibration of an instrument.
    /// </summary>
    public interface IWideBandCalibration : IMeasurement
    {
        event Action<string> NewMeasurement;

        bool LongTube { set; }
    }
}
