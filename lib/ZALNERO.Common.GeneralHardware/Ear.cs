namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The ears a test is done on.
    /// </summary>
    public enum Ear
    {
    }
}
