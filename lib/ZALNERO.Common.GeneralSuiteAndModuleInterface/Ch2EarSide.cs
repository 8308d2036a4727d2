namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The ear of the second audiometer channel. The numbers match EarSide, so a value can be cast
    /// from one type to the other. The members are declared in ascending order of their numbers (as
    /// unsigned), each number's main name placed where Enum.ToString looks first, so ToString gives
    /// the main name whatever name a value was set under.
    /// </summary>
    public enum Ch2EarSide
    {
        Right = 0,
        Left = 1,
        Both = 2,
        NULL = None,
        None = 3,
        Undefined = -1,
    }
}
