namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The version of the installed Noah.
    /// </summary>
    public interface INoahVersionInformation
    {
        /// <summary>True for Noah 3, whose modules register through their own server program.</summary>
        bool IsNoahEngine3 { get; }

        /// <summary>The version times 100 (4.12 is 412); 0 when no Noah is installed.</summary>
        int Simple { get; }
    }
}
