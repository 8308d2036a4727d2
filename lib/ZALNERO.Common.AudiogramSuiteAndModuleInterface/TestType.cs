namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum TestType
    {
    }
}
