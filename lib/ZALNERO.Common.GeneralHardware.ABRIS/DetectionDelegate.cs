namespace ZALNERO.Common.GeneralHardware.ABRIS
{
    /// <summary>
    /// Delivers the detection of an ear: the test time (s), the detection (%) of the higher and the
    /// lower intensity (100 is a pass; the lower is negative when the test has one intensity) and
    /// the residual noise.
    /// </summary>
    public delegate void DetectionDelegate(Ear ear, double time, double percentHigh, double percentLow, int noise);
}
