namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers the result of a wideband tympanometry.
    /// </summary>
    public delegate void WideBandTympanometryDataDelegate(int resonanceFrequency, double earVolume, int absorbancePeakPressure, bool validvolume);
}
