namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// The measurement ids of the DPOAE tests (the DP-gram module in the upper half).
    /// </summary>
    public enum Feature
    {
        /// <summary>The DP-gram.</summary>
        DPGram = 0x30001
    }
}
