namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums
{
    /// <summary>
    /// Result of the user confirmation.
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Default value, meaning the user gave no answer yet.
        /// </summary>
        Undefined,
        /// <summary>
        /// Yes.
        /// </summary>
        Yes,
        /// <summary>
        /// No.
        /// </summary>
        No,
        /// <summary>
        /// Cancel.
        /// </summary>
        Cancel
    }
}
