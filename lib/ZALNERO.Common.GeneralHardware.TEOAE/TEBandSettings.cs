namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The settings of one frequency band.
    /// </summary>
    public class TEBandSettings
    {
    }
}
