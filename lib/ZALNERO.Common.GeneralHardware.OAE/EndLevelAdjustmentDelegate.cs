namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Tells that level adjustment ended.
    /// </summary>
    public delegate void EndLevelAdjustmentDelegate(bool succeeded);
}
