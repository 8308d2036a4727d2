using System;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.Titan.Common.TitanHardware;

namespace Tests.TEOAE
{
    /// <summary>
    /// The suite's hardware creator for its simulation mode, as the Titan configuration (045, not yet in
    /// the build) makes it: the simulated instrument of the hardware part.
    /// </summary>
    internal class SimulatedHardwareCreator : IHardwareCreator
    {
        public IGeneralHardware CreateHardware(HardwareId hardwareId)
        {
            if (hardwareId != HardwareId.SimulatedNeptune)
            {
                throw new ArgumentException("Only the simulated instrument is made here");
            }

            return TitanHwCreator.CreateSimulatedHardware();
        }

        public IGeneralHardware CreateLegacyHardware(HardwareId hardwareId, ModuleId moduleId, int comport)
        {
            throw new NotSupportedException();
        }
    }
}
