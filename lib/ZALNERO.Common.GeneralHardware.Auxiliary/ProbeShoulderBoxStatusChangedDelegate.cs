namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Tells whether probe and shoulder box are connected.
    /// </summary>
    public delegate void ProbeShoulderBoxStatusChangedDelegate(bool probeStatusOn, bool shoulderBoxStatusOn);
}
