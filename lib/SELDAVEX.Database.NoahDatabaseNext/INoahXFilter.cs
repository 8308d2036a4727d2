namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// Which actions a client's sessions show: those of the listed data types, or all when none is
    /// listed.
    /// </summary>
    public interface INoahXFilter
    {
        INoahXDataTypes DataTypes { get; }

        /// <summary>Empties the list, so all actions show.</summary>
        void Reset();
    }
}
