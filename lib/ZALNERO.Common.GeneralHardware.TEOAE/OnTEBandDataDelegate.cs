namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// Delivers the result of one frequency band.
    /// </summary>
    public delegate void OnTEBandDataDelegate(BandData bandData);
}
