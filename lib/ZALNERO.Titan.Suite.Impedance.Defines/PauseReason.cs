namespace ZALNERO.Titan.Suite.Impedance.Defines
{
    /// <summary>
    /// Why a reflex test pauses to ask the operator (the value its pause carries): to choose the
    /// stimulus level (0), because no reflex level was found (1), or because the reflex level was
    /// too high (2).
    /// </summary>
    public enum PauseReason
    {
        DECIBEL_SELETION = 0,
        REFLEX_LEVEL_NOT_FOUND = 1,
        REFLEX_LEVEL_TOO_HIGH = 2,
    }
}
