using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Common.Calibration;

namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The calibration setup of an instrument.
    /// </summary>
    public interface ICalibrationSetup
    {
        void Load();

        event ProbeShoulderBoxStatusChangedDelegate ProbeShoulderBoxStatusChanged;

        void Apply();

        bool ProbeStatusOn { get; }

        bool ShoulderBoxStatusOn { get; }

        void Reload();

        ShoulderBoxStatus ShoulderBoxStatus { get; }

        CableType CableType { get; }

        ShortExtensionCableStatus ShortExtensionCableStatus { get; }

        /// <summary>Gets the outputs whose transducer type can be set up.</summary>
        IEnumerable<OutputTransducer> SupportedOutputs { get; }

        /// <summary>Gets the transducer types an output can be set up with.</summary>
        IEnumerable<TransducerType> GetSupportedTransducerTypes(OutputTransducer outputTransducer);

        /// <summary>Gets or sets the transducer type of an output; a set takes effect with Apply.</summary>
        TransducerType this[OutputTransducer output] { get; set; }
    }
}
