namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum InputTypes
    {
    }
}
