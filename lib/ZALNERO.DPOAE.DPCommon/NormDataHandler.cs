namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The norm category drawn on the DP-gram changed.
    /// </summary>
    public delegate void NormDataHandler(object sender, NormCategory category);
}
