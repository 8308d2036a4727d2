namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The ear of the second audiometer channel. The numbers match EarSide, so a value can be cast
    /// from one type to the other.
    /// </summary>
    public enum Ch2EarSide
    {
        Undefined = -1,
        Right = 0,
        Left = 1,
        Both = 2,
        None = 3,

        NULL = None,
    }
}
