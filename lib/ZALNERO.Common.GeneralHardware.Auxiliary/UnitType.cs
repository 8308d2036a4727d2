namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The units of an instrument that carry a serial number.
    /// </summary>
    public enum UnitType
    {
    }
}
