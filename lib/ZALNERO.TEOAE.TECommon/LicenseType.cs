namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The licensed parts of the TE module that the screens ask about.
    /// </summary>
    public enum LicenseType
    {
        /// <summary>Testing with the instrument at all (AABR, OAE and tympanometry).</summary>
        AabrOaeTymp = 0,
        TEOAE_EXTENDED = 1,
        MultiBand = 2,
        AdvancedDisplay = 3,
        Fft = 4,
        NormData = 5,
        TEOAE_MORE_TEST_TIME = ExtendedDuration,
        ExtendedDuration = 6,
        Pressure = 7,
        /// <summary>The screening norm categories (first, second and full second test).</summary>
        Max = 8
    }
}
