namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The level step of the intensity controls. Stored by name.
    /// </summary>
    public enum IntensitySteps
    {
        Intensity2,
    }
}
