namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers the 3D values of a wideband tympanometry.
    /// </summary>
    public delegate void WideBandTymp3DtValueDelegate(WideBandTymp3DtValues data);
}
