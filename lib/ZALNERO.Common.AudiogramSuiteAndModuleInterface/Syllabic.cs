namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum Syllabic
    {
    }
}
