namespace ZALNERO.Common.DatabaseInterface
{
    /// <summary>
    /// Tells that a session was removed from the database.
    /// </summary>
    public delegate void SessionRemovedDelegate(ISession session);
}
