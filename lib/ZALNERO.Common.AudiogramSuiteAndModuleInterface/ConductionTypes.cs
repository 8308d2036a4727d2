namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum ConductionTypes
    {
    }
}
