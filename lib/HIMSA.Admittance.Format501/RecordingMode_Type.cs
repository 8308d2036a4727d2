namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// Whether a tympanogram was recorded with ear canal compensation.
    /// </summary>
    public enum RecordingMode_Type
    {
        NonCompensated,
    }
}
