namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum LineTypes
    {
    }
}
