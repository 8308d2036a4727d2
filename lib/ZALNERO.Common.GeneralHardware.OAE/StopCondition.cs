namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// When a DP test stops.
    /// </summary>
    public class StopCondition
    {
    }
}
