namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The noise exceeded the rejection level during a test.
    /// </summary>
    public delegate void LevelExceededHandler();
}
