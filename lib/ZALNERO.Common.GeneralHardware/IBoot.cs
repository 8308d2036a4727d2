using System;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The DSP program of an instrument: which measurement group it runs.
    /// </summary>
    public interface IBoot
    {
        /// <summary>Boots the DSP with the program of the measurement group.</summary>
        void Boot(MeasurementGroup measurementGroup);

        /// <summary>Boots the current program again.</summary>
        void Reset();
    }
}
