using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Common.Calibration;

namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The dpoae setup of an instrument.
    /// </summary>
    public interface IDpoaeSetup
    {
        TransducerType this[OutputTransducer outputTransducer] { get; }

        void Apply(OutputTransducer outputTransducer);
    }
}
