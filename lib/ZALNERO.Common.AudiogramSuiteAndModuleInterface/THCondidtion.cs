namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum THCondidtion
    {
    }
}
