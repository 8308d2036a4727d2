/*
 * Runs a manual tympanometry measurement on the hardware object a caller assigns through Hardware.
 * InitTest creates the hardware measurement, subscribes to its data and end events and pushes the
 * current probe frequency, stimulus level and forced-start flag to it. RunTest calls InitTest and
 * then starts the measurement. Each pressure/impedance sample is turned into a volume figure and
 * raised through newVolumeDataEvent. Pressure and probe-tone changes go to the live measurement
 * once one exists.
 */
using GeneralHardware = ZALNERO.Common.GeneralHardware;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic {
    public class ManualTympanometryTest {
        private int probeFrequency = 226;
        private double stimulusLevel = 85;
        private GeneralHardware.Impedance.IManualTympMeasurement hwMeas;
        private GeneralHardware.IMeasurement measurement;
        private GeneralHardware.IGeneralHardware hardware;
        private bool forcedstart = false;
        public event NewVolumeData newVolumeDataEvent;
        public event TestHasStoppedDe TestHasStoppedEvent;

        public void InitTest(bool forcedstart) {
            ForcedStart = forcedstart;
            // Without hardware, or when the hardware returns no measurement, InitTest returns
            // early and later calls see no measurement.
            if (hardware == null) return;
            hwMeas = hardware.CreateMeasurement<GeneralHardware.Impedance.IManualTympMeasurement>();
            if (hwMeas == null)
                return;
            measurement = hwMeas;
            hwMeas.NewMeasurement += tympMeas_NewMeasurement;
            measurement.EndMeasurement += new GeneralHardware.EndMeasurementDelegate(EndMeasurement);
            hwMeas.ProbeFrequency = probeFrequency;
            hwMeas.StimulusLevel = stimulusLevel;
            hwMeas.ForcedStart = ForcedStart;
        }

        /// <summary>
        /// Starts only when a measurement exists and is not already running; hardware exceptions
        /// are reported through the message handler rather than thrown.
        /// </summary>
        public void RunTest(bool forcedstart) {
            InitTest(forcedstart);
            if (measurement != null && !measurement.Running) {
                try {
                    measurement.Start();
                } catch (ZALNERO.Common.GeneralHardware.MeasurementRunningException ex) {
                    ImpCommon.MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_MeasurementRunning, Enums.MessagePriority.Error, ex);
                } catch (ZALNERO.Common.GeneralHardware.HardwareErrorException ex) {
                    ImpCommon.MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_HardwareError, Enums.MessagePriority.Error, ex);
                } catch (ZALNERO.Common.GeneralHardware.GeneralHardwareException ex) {
                    ImpCommon.MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_Unknow_Error, Enums.MessagePriority.Error, ex, 1);
                }
            }
        }

        public void ResetSettings() {
            probeFrequency = 226;
            // With the probe reset to 226, this yields 85.0; the new values reach the hardware
            // only on a later SetProbeToneFrequency or InitTest.
            stimulusLevel = GetStimulusLevel(probeFrequency);
        }

        public void Stop() {
            if (measurement != null && measurement.Running) {
                measurement.Stop();
            }
            // The stopped event fires even when nothing was running.
            TestHasStoppedEvent?.Invoke();
        }

        public void SetPressureLevel(int level) {
            if (hwMeas != null) {
                // The requested level is clamped to -600..300, so -700 is sent as -600 and 400 as
                // 300; without a measurement the call does nothing.
                int imLevel = level;
                if (imLevel < -600)
                    imLevel = -600;
                if (imLevel > 300)
                    imLevel = 300;
                hwMeas.DesiredPressure = imLevel;
            }
        }

        public void SetProbeToneFrequency(int frequency) {
            // Without a measurement, the frequency and its stimulus level are only stored.
            probeFrequency = frequency;
            stimulusLevel = GetStimulusLevel(frequency);
            if (hwMeas != null) {
                probeFrequency = frequency;
                stimulusLevel = GetStimulusLevel(frequency);
                // Once a measurement exists, both values are also sent to it.
                hwMeas.ProbeFrequency = probeFrequency;
                hwMeas.StimulusLevel = stimulusLevel;
            }
        }

        /// <summary>
        /// Frequencies not listed fall back to 85.0; for example, 500 gives 85.0, the same as 226.
        /// </summary>
        public double GetStimulusLevel(int probeToneFreq) {
            return probeToneFreq switch {
                226 => 85.0,
                678 => 72.0,
                800 => 70.5,
                1000 => 69.0,
                1300 => 71.0,
                2000 => 72.0,
                _ => 85.0
            };
        }

        public bool ForcedStart {
            get => forcedstart;
            set => forcedstart = value;
        }

        /// <summary>
        /// Reports false until InitTest has created a measurement.
        /// </summary>
        public bool IsRunnig() => hwMeas != null && hwMeas.Running;

        public void EndMeasurement(int errorCode) {
            // An error code of 0 is treated as a normal end and is not reported.
            if (errorCode != 0)
                ImpCommon.MessageHandler.Instance().Report(errorCode, null);
        }

        private void tympMeas_NewMeasurement(double pressure, double impedance, double phase) {
            // The impedance is divided by the ratio of the probe frequency to 226 Hz.
            double cm3vol = impedance / (probeFrequency / 226.0);
            // Worked example: at 678 Hz the ratio is 3, so an impedance of 0.3 becomes 0.1, then
            // 100 on a PC USB connection or 10 otherwise.
            if (hardware.ConnectionType == GeneralHardware.ConnectionType.PCUSB)
                cm3vol *= 1000.0;
            else
                cm3vol *= 100.0;

            newVolumeDataEvent?.Invoke(cm3vol);
        }

        /// <summary>
        /// Must be set before InitTest or RunTest, since measurement creation and the
        /// connection-type check in the sample handler both use it.
        /// </summary>
        public GeneralHardware.IGeneralHardware Hardware {
            get => hardware;
            set => hardware = value;
        }
    }
}
