namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// Whether the speech material has one or more syllables.
    /// </summary>
    public enum Syllabic
    {
        None = -1,
    }
}
