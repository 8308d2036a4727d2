namespace REMCommon
{
    /// <summary>
    /// How a sweep is recorded. Stored by name; SHORT is the first commit's only named one.
    /// </summary>
    public enum RecordingMethod
    {
        SHORT,
    }
}
