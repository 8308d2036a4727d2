namespace ZALNERO.Common.DatabaseInterface
{
    /// <summary>
    /// The client a session of the older database interface belongs to.
    /// </summary>
    public interface IClient
    {
        /// <summary>The client's record id in the database.</summary>
        int Id { get; }
    }
}
