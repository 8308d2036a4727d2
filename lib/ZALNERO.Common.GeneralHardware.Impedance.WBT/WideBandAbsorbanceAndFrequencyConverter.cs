namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Converts wideband data to absorbance per frequency.
    /// </summary>
    public class WideBandAbsorbanceAndFrequencyConverter
    {
    }
}
