namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// How far the level drops when the tone test's frequency changes. Read and written by name
    /// only; the first commit names none of its members.
    /// </summary>
    public enum IntensityDecreseFrequencySteps
    {
    }
}
