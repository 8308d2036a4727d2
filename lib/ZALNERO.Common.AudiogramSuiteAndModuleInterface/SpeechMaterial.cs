namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// The speech material of a speech test.
    /// </summary>
    public enum SpeechMaterial
    {
        None = -1,
    }
}
