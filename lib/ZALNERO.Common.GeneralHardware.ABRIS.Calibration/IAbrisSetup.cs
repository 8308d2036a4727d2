using ZALNERO.Common.LicenseInterface;

namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The abris setup of an instrument.
    /// </summary>
    public interface IAbrisSetup
    {
        /// <summary>Gets the transducer type calibrated for an output.</summary>
        TransducerType this[OutputTransducer outputTransducer] { get; }

        /// <summary>Applies the ABRIS setup of an output to the instrument.</summary>
        void Apply(OutputTransducer outputTransducer);
    }
}
