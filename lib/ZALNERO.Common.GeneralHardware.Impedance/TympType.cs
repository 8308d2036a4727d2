namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The kinds of tympanometry.
    /// </summary>
    public enum TympType
    {
    }
}
