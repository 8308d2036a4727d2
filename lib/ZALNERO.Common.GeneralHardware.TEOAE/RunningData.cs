namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The data of a running TEOAE test.
    /// </summary>
    public class RunningData
    {
    }
}
