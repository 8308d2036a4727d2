namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Tells that a DP test ended: its status, the probe correlation and whether a sync start was forced.
    /// </summary>
    public delegate void OnEndTestDelegate(int status, int probecorrelation, bool syncforcedstart);
}
