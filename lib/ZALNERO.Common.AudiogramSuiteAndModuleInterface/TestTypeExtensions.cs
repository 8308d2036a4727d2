namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// Text forms of the audiometry tests.
    /// </summary>
    public static class TestTypeExtensions
    {
        /// <summary>
        /// The test's name as stored: the main name of its number (TestType's ToString), which also
        /// serves as the element name of the test's data.
        /// </summary>
        public static string GetAsText(this TestType testType)
        {
            return testType.ToString();
        }
    }
}
