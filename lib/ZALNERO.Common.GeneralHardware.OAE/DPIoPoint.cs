namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// A point of a DP-I/O test.
    /// </summary>
    public class DPIoPoint
    {
    }
}
