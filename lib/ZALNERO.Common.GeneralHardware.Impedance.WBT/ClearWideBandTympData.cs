namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Tells that the wideband data so far is void.
    /// </summary>
    public delegate void ClearWideBandTympData();
}
