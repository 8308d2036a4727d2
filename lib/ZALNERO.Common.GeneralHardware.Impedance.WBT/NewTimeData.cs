namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers time data.
    /// </summary>
    public delegate void NewTimeData(int[] newTimeData);
}
