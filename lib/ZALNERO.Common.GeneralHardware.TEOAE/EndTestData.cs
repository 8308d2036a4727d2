namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The result at the end of a TEOAE test.
    /// </summary>
    public class EndTestData
    {
    }
}
