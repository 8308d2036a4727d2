namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// Which product suite a configuration describes.
    /// </summary>
    public enum SuiteID
    {
        SuiteTitan = 0,
        Diagnostic = 1,
        DiagnosticFF = 2,
        DiagnosticTestBox = 3,
        Screener = 4,
        HomeTest = 5,
        ORLyzer = 6,
        AudioMetrix = 7,
    }
}
