namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum SubMeasurementTypes
    {
    }
}
