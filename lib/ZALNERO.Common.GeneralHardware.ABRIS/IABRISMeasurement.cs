namespace ZALNERO.Common.GeneralHardware.ABRIS
{
    /// <summary>
    /// An ABRIS screening test on an instrument.
    /// </summary>
    public interface IABRISMeasurement : IMeasurement
    {
    }
}
