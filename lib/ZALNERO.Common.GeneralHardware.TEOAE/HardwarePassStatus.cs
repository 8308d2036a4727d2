namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The pass state the instrument gives a TEOAE test.
    /// </summary>
    public enum HardwarePassStatus
    {
    }
}
