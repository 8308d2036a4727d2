namespace SELDAVEX.FileAndDatabaseHandling.Types.TeTest
{
    /// <summary>
    /// The stored TEOAE protocol settings; the TEOAE screen names it in a using alias only.
    /// </summary>
    public class TEProtocolSettings
    {
    }
}
