namespace ZALNERO.Common.GeneralHardware.ABRIS
{
    /// <summary>
    /// Delivers the electrode impedances (kΩ).
    /// </summary>
    public delegate void ElectrodeImpedanceDelegate(double vertex, double ground, double leftOrMastoid);
}
