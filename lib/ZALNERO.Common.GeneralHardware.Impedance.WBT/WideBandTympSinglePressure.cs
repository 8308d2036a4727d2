namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The wideband data of one pressure.
    /// </summary>
    public class WideBandTympSinglePressure
    {
    }
}
