namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The conditions the wideband absorbance predictors compare a measurement against. Normal is the
    /// no-condition value of a predictor view (Undefined).
    /// </summary>
    public enum WBCondition
    {
        Normal = Undefined,
        Undefined = 0,
        NormDataMatch = 1,
        ConductiveHearingLoss = 2,
        MiddleEarDysfunction = 3,
        Perforation = 4,
        Otosclerosis = 5,
        MiddleEarEffusion = 6,
        Fluid = 7,
        Disarticulation = 8,
    }
}
