namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Delivers the data of a DP point.
    /// </summary>
    public delegate void DataReadyDelegate(double[] x, double[] y, double noiseLevel, double dpFrequency, double dpLevel, double level1, double level2, double f1, double f2, bool dpFound, bool resNoise, bool stableSignal, bool timeElapsed, int snRelation, string frequencyGuid, int rejectCount, int acceptCount, bool calibrating, double presentNoise, bool rejected, double simpleViewProgressIndicator, DPCriteria failedCriteria, int pressure, int targetpressure, double reliability);
}
