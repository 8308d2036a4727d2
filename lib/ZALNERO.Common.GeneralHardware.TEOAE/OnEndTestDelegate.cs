namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// Delivers the result at the end of a TEOAE test.
    /// </summary>
    public delegate void OnEndTestDelegate(EndTestData endTestData);
}
