namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The module a stored action's FormatExt names: the module's number in ModuleId shifted down 16
    /// bits (REM actions carry FormatExt 6).
    /// </summary>
    public enum FormatExtModuleIdTypes : short
    {
        AUD = 1,
        IMP = 2,
        TEOAE = 3,
        DPOAE = 4,
        HIT = 5,
        REM = 6,
        ABRIS = 10,
        VO = 11,
        ABR = 12,
        ASSR = 13,
    }
}
