namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Texts the TE screens show for the module's values.
    /// </summary>
    public static class TEStatics
    {
        /// <summary>
        /// The name of a kind of test as the protocol setup lists it.
        /// </summary>
        public static string TestTypeString(TestType testType)
        {
            switch (testType)
            {
                case TestType.OAE:
                    return Properties.Resources.Str_TEOAE;
                case TestType.DPOAE:
                    return Properties.Resources.Str_DPOAE;
                case TestType.Eclipse:
                    return Properties.Resources.Str_Eclipse;
                default:
                    return string.Empty;
            }
        }
    }
}
