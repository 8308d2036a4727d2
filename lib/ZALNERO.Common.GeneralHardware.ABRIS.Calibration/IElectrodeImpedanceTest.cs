namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The electrode impedance test of an instrument.
    /// </summary>
    public interface IElectrodeImpedanceTest : IMeasurement
    {
        event NewImpedanceMeasuredDelegate NewImpedanceMeasured;
    }
}
