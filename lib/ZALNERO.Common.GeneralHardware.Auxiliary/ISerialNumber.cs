namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The serial number of an instrument.
    /// </summary>
    public interface ISerialNumber
    {
        string GetSerialNumber(UnitType unitType);

        void SetSerialNumber(UnitType unitType, string serialNumber);
    }
}
