namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// The state of the short extension cable.
    /// </summary>
    public enum ShortExtensionCableStatus
    {
    }
}
