namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum TransducerTypes
    {
    }
}
