namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The kind of database the suite keeps its clients and sessions in. Several names the parts
    /// use stand for the same kind: Std, Standalone and Embedded are the suite's own standalone
    /// database; MsSql, Atlas, Titan and Access the SQL server database that can hold reports;
    /// ModuleApi, NoahModule, Noah4 and PlugIn the Noah host; Echo the Echo/OtoAccess host.
    /// </summary>
    public enum DatabaseType
    {
        Neither = 0,
        StandAlone = 1,
        MSSQL = 2,
        Noah = 3,
        Network = 4,
        OtoAccessNext = 5,
        EchoOtoAccess = 6,
        Mia = 7,
        Gdt = 8,
        External = 9,

        NONE = Neither,

        Std = StandAlone,
        Standalone = StandAlone,
        Embedded = StandAlone,

        MsSql = MSSQL,
        Atlas = MSSQL,
        Titan = MSSQL,
        Access = MSSQL,

        NoahModule = Noah,
        ModuleApi = Noah,
        Noah4 = Noah,
        PlugIn = Noah,

        Echo = EchoOtoAccess,
    }
}
