using System;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT
{
    /// <summary>
    /// The part of the wideband reflex test that the instrument does not offer: it stores no
    /// wideband reflex records.
    /// </summary>
    internal partial class WideBandReflexMeasurement
    {
        /// <summary>
        /// Always throws: the instrument stores no wideband reflex records to read back.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("ProcessHardwareData is not supported for this measurement type.");
        }
    }
}
