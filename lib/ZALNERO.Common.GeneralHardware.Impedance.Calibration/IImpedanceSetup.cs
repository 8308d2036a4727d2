using ZALNERO.Common.GeneralHardware.Common;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The impedance setup of an instrument.
    /// </summary>
    public interface IImpedanceSetup
    {
        TransducerType this[OutputTransducer outputTransducer] { get; }

        void Apply(OutputTransducer outputTransducer);
    }
}
