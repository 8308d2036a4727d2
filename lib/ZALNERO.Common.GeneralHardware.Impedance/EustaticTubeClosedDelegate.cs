namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Tells that the Eustachian tube closed.
    /// </summary>
    public delegate void EustaticTubeClosedDelegate(int time, double pressure);
}
