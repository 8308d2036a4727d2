namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// The transducers an instrument can drive.
    /// </summary>
    public enum TransducerType
    {
    }
}
