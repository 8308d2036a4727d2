namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The noise level measured during a test changed (tenths of a dB SPL), with the present stimulus levels.
    /// </summary>
    public delegate void NoiseLevelChangedHandler(int level, int currentL1, int currentL2);
}
