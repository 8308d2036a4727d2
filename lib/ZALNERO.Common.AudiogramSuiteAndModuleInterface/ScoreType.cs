namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum ScoreType
    {
    }
}
