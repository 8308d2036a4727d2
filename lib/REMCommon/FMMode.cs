namespace REMCommon
{
    /// <summary>
    /// The FM system mode a real-ear test runs in. Read and written by name only; the first commit
    /// names none of its members.
    /// </summary>
    public enum FMMode
    {
    }
}
