namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A test ended or was stopped: the status word the instrument reported, the probe fit, and whether the start was forced.
    /// </summary>
    public delegate void StoppedHandler(object sender, int testStatus, int probecorrelation, bool syncforcedstart);
}
