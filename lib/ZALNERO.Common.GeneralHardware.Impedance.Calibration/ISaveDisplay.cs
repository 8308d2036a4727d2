namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The save display of an instrument.
    /// </summary>
    public interface ISaveDisplay
    {
        void Save();
    }
}
