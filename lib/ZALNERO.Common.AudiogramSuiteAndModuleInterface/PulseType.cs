namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum PulseType
    {
    }
}
