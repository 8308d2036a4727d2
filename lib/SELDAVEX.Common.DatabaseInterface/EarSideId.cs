namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The ear a stored test belongs to, numbered as a test's EarSideId stores it: 1 no data, 2
    /// left, 3 right, 4 both. The members are declared in ascending order of their numbers (as
    /// unsigned), each number's main name placed where Enum.ToString looks first, so ToString gives
    /// the main name whatever name a value was set under.
    /// </summary>
    public enum EarSideId
    {
        Na = 1,
        L = 2,
        Left = L,
        R = 3,
        Right = R,
        B = 4,
        Binaural = B,
    }
}
