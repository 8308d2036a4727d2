namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The bulk data of a TEOAE test.
    /// </summary>
    public class BulkData
    {
    }
}
