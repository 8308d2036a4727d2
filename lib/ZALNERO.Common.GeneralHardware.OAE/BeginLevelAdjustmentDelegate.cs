namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Tells that level adjustment starts.
    /// </summary>
    public delegate void BeginLevelAdjustmentDelegate();
}
