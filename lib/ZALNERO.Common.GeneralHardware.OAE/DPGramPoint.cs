namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// A point of a DP-gram test.
    /// </summary>
    public class DPGramPoint
    {
    }
}
