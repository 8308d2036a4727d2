namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The terms tympanometry results are given in.
    /// </summary>
    public enum TympTerminology
    {
    }
}
