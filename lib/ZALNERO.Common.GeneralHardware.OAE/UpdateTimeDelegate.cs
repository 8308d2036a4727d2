namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Delivers the time left.
    /// </summary>
    public delegate void UpdateTimeDelegate(int timeleft);
}
