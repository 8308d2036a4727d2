namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The licensed parts of the TE module that the screens ask about.
    /// </summary>
    public enum LicenseType
    {
        /// <summary>Testing with the instrument at all (AABR, OAE and tympanometry).</summary>
        AabrOaeTymp,
        TEOAE_EXTENDED,
        MultiBand,
        AdvancedDisplay,
        Fft,
        NormData,
        ExtendedDuration,
        TEOAE_MORE_TEST_TIME = ExtendedDuration,
        Pressure,
        /// <summary>The screening norm categories (first, second and full second test).</summary>
        Max
    }
}
