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

        /// <summary>Gets the group whose program runs.</summary>
        MeasurementGroup BootedModuleId { get; }

        /// <summary>Registers an action to run when the DSP has booted for the group.</summary>
        void RegisterDspBooted(MeasurementGroup activeGroup, BootPriority priority, Action action);
    }
}
