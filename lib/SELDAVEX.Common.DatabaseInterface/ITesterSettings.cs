namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// One set of a module's settings kept for an examiner.
    /// </summary>
    public interface ITesterSettings
    {
        string Id { get; }
    }
}
