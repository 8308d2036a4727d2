namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The result of one frequency band.
    /// </summary>
    public class BandData
    {
    }
}
