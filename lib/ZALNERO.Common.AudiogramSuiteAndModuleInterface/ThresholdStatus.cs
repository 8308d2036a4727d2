namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum ThresholdStatus
    {
    }
}
