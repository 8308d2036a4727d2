namespace REMCommon
{
    /// <summary>
    /// The stimulus of a real-ear test. Stored by name; All is the first commit's only named one.
    /// </summary>
    public enum StimulusType
    {
        All,
    }
}
