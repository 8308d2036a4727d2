namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A test's status changed.
    /// </summary>
    public delegate void TestStatusChangedHandler(TestStatus status);
}
