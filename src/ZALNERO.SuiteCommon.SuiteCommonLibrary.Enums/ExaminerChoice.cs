namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums
{
    /// <summary>
    /// Represents how an examiner should be choosen when starting a suite.
    /// </summary>
    public enum ExaminerChoice
    {
        /// <summary>
        /// Undefined state.
        /// </summary>
        Undefined,
        /// <summary>
        /// Use the examiner choosen at suite start up in the database. 
        /// This option is only for suites connected to a SELDAVEX manager.
        /// </summary>
        UseDb,
        /// <summary>
        /// Choose an examiner at suite start up without taking the last examiner as default. 
        /// </summary>
        ChooseAtStartup,
        /// <summary>
        /// Choose an examiner at suite start up taking the last examiner as default. 
        /// </summary>
        UseLast
    }
}
