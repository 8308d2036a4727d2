namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Tells that the Eustachian tube opened.
    /// </summary>
    public delegate void EustaticTubeOpenDelegate(int time, double pressure);
}
