namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers the signal strength of a wideband reflex.
    /// </summary>
    public delegate void NewWideBandRefelxSignal(int startTime, int endtime, double[] minimumSignalStrength, double[] maximumSignalStrength, int stimulusLevel);
}
