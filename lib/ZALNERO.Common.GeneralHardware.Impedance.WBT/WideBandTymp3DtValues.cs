namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The 3D values of a wideband tympanometry.
    /// </summary>
    public class WideBandTymp3DtValues
    {
    }
}
