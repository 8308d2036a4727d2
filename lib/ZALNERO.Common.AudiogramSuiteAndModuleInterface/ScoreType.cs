namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// How a speech word was scored.
    /// </summary>
    public enum ScoreType
    {
        Incorrect = 0,
        Correct = 1,
        NoScore = -1,
    }
}
