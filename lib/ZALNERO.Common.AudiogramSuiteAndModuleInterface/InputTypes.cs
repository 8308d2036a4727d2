namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// The signal an audiometer channel plays. The members are declared in ascending order of their
    /// numbers (as unsigned), each number's main name placed where Enum.ToString looks first, so
    /// ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum InputTypes
    {
        Pure = 0,
        Warble = 1,
        Narrowbanded = 2,
        Noise = 3,
        Speech = 4,
        Aux = 5,
        Headphone = 6,
        LowpassFiltered = 10,
        Cubic = 11,
        NotchedNoise = 12,
        Xmat = 13,
        InnerEar = 14,
        None = -1,
        NULL = None,
    }
}
