namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The kind of database the suite keeps its clients and sessions in. Several names stand for
    /// the same kind: Std, Standalone and Embedded are the suite's own standalone database; MsSql,
    /// Atlas, Titan and Access the SQL server database that can hold reports; Noah, NoahModule,
    /// ModuleApi and PlugIn the Noah host; Echo the Echo/OtoAccess host. The members are declared
    /// in ascending order of their numbers (as unsigned), each number's main name placed where
    /// Enum.ToString looks first, so ToString gives the main name whatever name a value was set
    /// under. The main names are the ones the command line is matched against (StandAlone, MSSQL,
    /// Noah4, Network).
    /// </summary>
    public enum DatabaseType
    {
        Neither = 0,
        NONE = Neither,
        Std = StandAlone,
        Standalone = StandAlone,
        Embedded = StandAlone,
        StandAlone = 1,
        MsSql = MSSQL,
        Atlas = MSSQL,
        MSSQL = 2,
        Titan = MSSQL,
        Access = MSSQL,
        Noah4 = 3,
        Noah = Noah4,
        NoahModule = Noah4,
        ModuleApi = Noah4,
        PlugIn = Noah4,
        Network = 4,
        OtoAccessNext = 5,
        EchoOtoAccess = 6,
        Echo = EchoOtoAccess,
        Mia = 7,
        Gdt = 8,
        External = 9,
    }
}
