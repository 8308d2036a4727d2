using ZALNERO.Common.LicenseInterface;

namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The abris setup of an instrument.
    /// </summary>
    public interface IAbrisSetup
    {
        TransducerType this[OutputTransducer outputTransducer] { get; }
    }
}
