namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// The cables that can be connected.
    /// </summary>
    public enum CableType
    {
    }
}
