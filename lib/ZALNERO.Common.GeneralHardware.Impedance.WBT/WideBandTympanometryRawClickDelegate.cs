namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers a raw click.
    /// </summary>
    public delegate void WideBandTympanometryRawClickDelegate(int[] click, int pressure);
}
