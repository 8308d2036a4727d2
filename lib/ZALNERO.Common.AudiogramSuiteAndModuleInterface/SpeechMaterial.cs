namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    public enum SpeechMaterial
    {
    }
}
