/*
 * Reports simulated versions: the hardware and firmware versions are default Version objects, 0.0,
 * and there are no additional versions.
 */
using ZALNERO.Common.GeneralHardware.Auxiliary;
using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation
{
    class VersionInfo : IVersionInfo
    {
        /// <inheritdoc/>
        public System.Version HardwareVersion { get; } = new Version();

        /// <inheritdoc/>
        public System.Version FirmwareVersion { get; } = new Version();

        /// <summary>
        /// This is null rather than an empty sequence, so callers must check for null before
        /// enumerating it.
        /// </summary>
        public IEnumerable<string> AdditionalVersions => null;

        public Version ReadAdditionalVersion(string name)
        {
            return null;
        }

    }
}
