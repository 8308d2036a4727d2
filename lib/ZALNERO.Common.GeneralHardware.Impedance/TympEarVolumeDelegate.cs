namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers the ear canal volume.
    /// </summary>
    public delegate void TympEarVolumeDelegate(double volume, bool valid);
}
