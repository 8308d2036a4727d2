/*
 * Builds the Titan driver on a scripted channel that fails the probe and shoulder box status
 * command, then subscribes to the probe status monitor's event and starts it; a failed status read
 * must raise no event.
 */
using System.Collections.Generic;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware;

namespace Tests.Hardware
{
    /// <summary>
    /// The Titan driver's probe status monitor, started on an instrument that fails the probe check.
    /// </summary>
    public class ProbeStatusMonitorTests
    {
        private const ushort ReadProbeAndShoulderBoxStatus = 1871;

        [Fact]
        public void AProbeCheckTheInstrumentFailsReportsNoStatus()
        {
            var instrument = new ScriptedInstrument();
            IGeneralHardware hardware = TitanHwCreator.CreateHardware();
            ((ICommunicationControl)hardware).Communication = instrument;
            // Scripted before Start, so the monitor meets the failure from its first read.
            instrument.Fail(ReadProbeAndShoulderBoxStatus);
            var monitor = hardware.GetInterface<IProbeStatusMonitor>();
            var reported = new List<ProbeStatus>();
            monitor.ProbeStatusEvent += status => reported.Add(status);

            monitor.Start();

            // The assertion runs as soon as Start returns, so it covers only events raised before
            // then.
            Assert.Empty(reported);
        }
    }
}
