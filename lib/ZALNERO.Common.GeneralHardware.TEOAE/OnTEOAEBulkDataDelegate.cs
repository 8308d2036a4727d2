namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// Delivers the bulk data of a TEOAE test.
    /// </summary>
    public delegate void OnTEOAEBulkDataDelegate(BulkData bulkData);
}
