using System;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The pressure test of an instrument.
    /// </summary>
    public interface IPressureTest : IMeasurement
    {
        event Action<double> NewMeasurement;

        TympPumpSpeed PumpSpeed { get; set; }

        double DesiredPressure { set; get; }
    }
}
