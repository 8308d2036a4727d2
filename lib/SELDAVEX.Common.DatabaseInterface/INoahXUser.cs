namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The user logged in to the Noah host.
    /// </summary>
    public interface INoahXUser
    {
        string Initials { get; }
    }
}
