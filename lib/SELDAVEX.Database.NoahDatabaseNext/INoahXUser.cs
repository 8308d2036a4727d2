namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The user logged in to the Noah host.
    /// </summary>
    public interface INoahXUser
    {
        string Initials { get; }
    }
}
