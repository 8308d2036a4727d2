namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The ear a stored test belongs to: not available, left, right or both.
    /// </summary>
    public enum EarSideId
    {
        Na = 0,
        L = 1,
        R = 2,
        B = 3,

        Left = L,
        Right = R,
        Binaural = B,
    }
}
