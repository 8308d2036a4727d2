namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum SpeechMeasurementTypes
    {
    }
}
