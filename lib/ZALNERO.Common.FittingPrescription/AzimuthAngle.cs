namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The head orientation (azimuth of the sound) a prescription assumes. Read and written by
    /// name only; the first commit names none of its members.
    /// </summary>
    public enum AzimuthAngle
    {
    }
}
