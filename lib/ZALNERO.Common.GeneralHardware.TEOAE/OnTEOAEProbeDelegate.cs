namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// Delivers the probe state during a TEOAE test.
    /// </summary>
    public delegate void OnTEOAEProbeDelegate(ProbeStatus probeStatus);
}
