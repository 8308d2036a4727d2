namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// The outputs of an instrument.
    /// </summary>
    public enum OutputTransducer
    {
    }
}
