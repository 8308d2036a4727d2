using System;
using ZALNERO.Common.GeneralHardware.TEOAE;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE
{
    /// <summary>
    /// The identification of the TEOAE measurement.
    /// </summary>
    internal partial class TeoaeMeasurement
    {
        /// <summary>
        /// Gets the interface the measurement is made for.
        /// </summary>
        public override Type GetInterfaceType => typeof(ITEOAEMeasurement);

        /// <summary>
        /// Returns false: the test has no optional features.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return false;
        }
    }
}
