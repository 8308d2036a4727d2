namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Tells the new battery level.
    /// </summary>
    public delegate void BatteryLevelChangedDelegate(int level);
}
