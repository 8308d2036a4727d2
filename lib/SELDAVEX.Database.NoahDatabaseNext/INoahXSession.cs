namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// A session of the Noah client: the actions stored in it.
    /// </summary>
    public interface INoahXSession
    {
        INoahXActions Actions { get; }
    }
}
