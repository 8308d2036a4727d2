namespace ZALNERO.Common.GeneralHardware.ABRIS
{
    /// <summary>
    /// Delivers a block of EEG samples (µV) of an ear and whether the block was rejected.
    /// </summary>
    public delegate void EegDelegate(Ear ear, double[] samples, bool rejected);
}
