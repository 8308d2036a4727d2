using System;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT
{
    /// <summary>
    /// The parts of the wideband tympanometry that the instrument does not offer: it stores no
    /// wideband records and has no optional features for this test.
    /// </summary>
    internal partial class WideBandTympMeasurement
    {
        /// <summary>
        /// Returns false: the test has no optional features.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return false;
        }

        /// <summary>
        /// Always throws: the instrument stores no wideband tympanometry records to read back.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("ProcessHardwareData is not supported for this measurement type.");
        }
    }
}
