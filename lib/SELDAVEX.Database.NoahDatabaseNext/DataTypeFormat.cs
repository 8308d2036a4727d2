namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// Formats of the suite's own Noah data (a journal entry's report is XML text).
    /// </summary>
    public enum DataTypeFormat : short
    {
        Xml = 1,
    }
}
