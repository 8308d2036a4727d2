/*
 * Tests Titan hardware built by TitanHwCreator against a CalibrationDevice that takes the place of
 * its communication. They cover output calibration values read back on a later calibration, the
 * calibration manager's save and its combined error flags, and the probe status the volume test
 * reports for an instrument status word.
 */
using System.IO;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware;

namespace Tests.Calibration
{
    public class CalibrationRoundTripTests
    {
        /// <summary>
        /// Swaps the hardware's communication for the given device, so every measurement and
        /// interface taken from this hardware talks to that device. The cast assumes
        /// TitanHwCreator's hardware implements ICommunicationControl.
        /// </summary>
        private static IGeneralHardware Instrument(CalibrationDevice device)
        {
            IGeneralHardware hardware = TitanHwCreator.CreateHardware();
            ((ICommunicationControl)hardware).Communication = device;
            return hardware;
        }

        [Fact]
        public void OutputCalibrationWrittenToAChannelIsReadBackByTheNextCalibration()
        {
            // the second channel: the calibration is sent for the channel it is set to
            const int channel = 1;
            var device = new CalibrationDevice();
            IGeneralHardware hardware = Instrument(device);

            var calibration = hardware.CreateMeasurement<IOutputCalibration>();
            calibration.Channel = channel;
            calibration.Start();
            Assert.Equal(3700, calibration.Offset);
            Assert.Equal(-2f, calibration.Gain);
            calibration.Offset = 3810;
            calibration.Gain = -1.25f;
            // Stop comes before the next calibration, whose Start must read back 3810 and -1.25
            // rather than the first values of 3700 and -2.
            calibration.Stop();

            var next = hardware.CreateMeasurement<IOutputCalibration>();
            next.Channel = channel;
            next.Start();
            Assert.Equal(3810, next.Offset);
            Assert.Equal(-1.25f, next.Gain);
            next.Stop();
            // The device must hold exactly one entry in Outputs after both calibrations.
            Assert.Single(device.Outputs);
        }

        [Fact]
        public void SavedCalibrationIsWrittenToTheInstrumentsMemory()
        {
            var device = new CalibrationDevice();
            var manager = Instrument(device).GetInterface<ICalibrationManager>();
            // Connect comes before Save on the manager.
            manager.Connect();

            manager.Save();

            Assert.Equal(1, device.CalibrationWrites);
            Assert.Equal(ErrorCodeSave.NoErrors, manager.ErrorCodeSave);
        }

        [Fact]
        public void FailedPartsOfASaveAreReportedTogether()
        {
            // headset, shoulder box, probe, cable box; the shoulder box reads as connected
            var device = new CalibrationDevice { ProbeConnected = true, SaveResults = new short[] { 1, 0, 1, 1 } };
            var manager = Instrument(device).GetInterface<ICalibrationManager>();
            manager.Connect();

            Assert.Throws<IOException>(() => manager.Save());

            // The expected value joins Probe and Cable into one flag set, so a save with several
            // failing parts reports all of them at once.
            Assert.Equal(ErrorCodeSave.Probe | ErrorCodeSave.Cable, manager.ErrorCodeSave);
        }

        [Theory]
        [InlineData(0x0001, ProbeStatus.Blocked)]
        [InlineData(0x0010, ProbeStatus.Leak)]
        public void TheVolumeTestShowsABlockedAndALeakingProbeAsSuch(ushort instrumentStatus, ProbeStatus shown)
        {
            const ushort VolumeData = 0x14C2;
            var device = new CalibrationDevice();
            var test = Instrument(device).CreateMeasurement<IVolumeTest>();
            // This stays null if the event is never raised, which makes the assertion fail.
            ProbeStatus? reported = null;
            test.EarVolumeMeasurement += (earVolume, frequency, probeStatus) => reported = probeStatus;
            test.Start();

            var data = new Parameters();
            data.Write(1500f);
            data.Write(226f);
            data.Write(instrumentStatus);
            // Rewinds the parameters so the receiver reads the two floats and the status word from
            // the start.
            data.ResetPosition();
            // Calls the receiver that the hardware registered on the device for VolumeData, as if
            // the instrument had sent that event.
            device.GetEventReicever(VolumeData)(VolumeData, data, null, 0);

            Assert.Equal(shown, reported);
        }
    }
}
