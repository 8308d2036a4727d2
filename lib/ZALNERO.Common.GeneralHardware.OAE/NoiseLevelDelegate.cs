namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Delivers the noise level.
    /// </summary>
    public delegate void NoiseLevelDelegate(int level, int currentL1, int currentL2);
}
