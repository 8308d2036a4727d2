namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The kind of data a Noah action holds: its data type code, format and format extension.
    /// </summary>
    public interface INoahXDataType
    {
        short Code { get; set; }

        short Format { get; set; }

        short FormatExt { get; set; }
    }
}
