namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The risk a wideband absorbance predictor finds for a condition.
    /// </summary>
    public enum PredictorResult
    {
        NotDefined = Undefined,
        Undefined = 0,
        Normal = LowRisk,
        LowRisk = 1,
        Intermediate = MediumRisk,
        MediumRisk = 2,
        HighRisk = 3,
        BelowAverage = HighRisk,
    }
}
