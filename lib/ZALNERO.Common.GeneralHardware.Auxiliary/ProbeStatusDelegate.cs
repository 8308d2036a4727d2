namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Tells the new probe state.
    /// </summary>
    public delegate void ProbeStatusDelegate(ProbeStatus probeStatus);
}
