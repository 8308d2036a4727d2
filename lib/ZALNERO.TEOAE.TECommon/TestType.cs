namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The kinds of test a TE protocol may hold; the TE module runs the OAE test.
    /// </summary>
    public enum TestType
    {
        None,
        OAE,
        DPOAE,
        Eclipse
    }
}
