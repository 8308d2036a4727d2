namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The risk a wideband absorbance predictor finds for a condition.
    /// </summary>
    public enum PredictorResult
    {
        Undefined = 0,
        LowRisk = 1,
        MediumRisk = 2,
        HighRisk = 3,
    }
}
