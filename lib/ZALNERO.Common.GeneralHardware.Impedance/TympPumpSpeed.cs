namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The pump speeds of a tympanometry.
    /// </summary>
    public enum TympPumpSpeed
    {
    }
}
