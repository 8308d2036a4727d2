namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The ear a stored test belongs to: not available, left, right or both. The members are
    /// declared in ascending order of their numbers (as unsigned), each number's main name placed
    /// where Enum.ToString looks first, so ToString gives the main name whatever name a value was
    /// set under.
    /// </summary>
    public enum EarSideId
    {
        Na = 0,
        L = 1,
        Left = L,
        R = 2,
        Right = R,
        B = 3,
        Binaural = B,
    }
}
