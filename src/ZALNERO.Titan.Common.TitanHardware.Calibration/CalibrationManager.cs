/*
 * Drives the device's calibration cycle over its command link: it loads the calibration setup,
 * switches the DSP between calibration and impedance firmware, and writes calibration data into
 * device memory. Connect must run first, because it loads the setup and registers the receiver for
 * the device's saved-data event. A mode switch or a save sends a command and then blocks for up to
 * 10 seconds on a signal raised from an event handler. The setup's probe/shoulder box status
 * change marks a finished boot, and the saved-data event releases Save. ErrorCodeSave collects the
 * per-component errors reported by that event.
 */
using System;
using ZALNERO.Common.GeneralHardware;
using System.Xml;
using ZALNERO.Common.StandardCommunication;
using System.Threading;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Common.Calibration;
using System.Diagnostics;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Measurement;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class CalibrationManager : ICalibrationManager
    {
        private readonly IHardware hardware;
        private readonly CalibrationSetup calibrationSetup;
        /// <summary>
        /// Set by BootDone after a boot; the boot methods clear it before sending BootDsp and then
        /// poll it.
        /// </summary>
        private bool bootDone;
        /// <summary>
        /// Stored before booting so that BootDone knows whether to send the restore command.
        /// </summary>
        private bool calibrationModeOn;
        public event ExternalDataSaveDelegate ExternalDataSave = delegate { };
        /// <summary>
        /// Released by CalibrationDataSaved; Save resets it before writing and then waits on it.
        /// </summary>
        private readonly ManualResetEvent calibrationWritten = new ManualResetEvent(false);

        public CalibrationManager(IHardware hardware)
        {
            this.hardware = hardware;
            calibrationSetup = new CalibrationSetup(hardware);
            calibrationSetup.ProbeShoulderBoxStatusChanged += BootDone;
        }


        public CalibrationSetup CalibrationSetup
        {
            get { return calibrationSetup; }
        }

        #region ICalibrationManager Members

        public void Connect()
        {
            calibrationSetup.Load();
            hardware.Communication.SetEventReceiver((ushort)Events.CalibrationDataSaved, CalibrationDataSaved);
        }

        public void Disconnect()
        {
            hardware.Communication.RemoveEventReceiver((ushort)Events.CalibrationDataSaved);
        }

        public void SetCalibrationMode(bool calibrationModeOn)
        {
            this.calibrationModeOn = calibrationModeOn;

            IGeneralHardware genHW = hardware as IGeneralHardware;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Over USB only the mode flag is stored and no DSP boot is sent.
            if (genHW != null && genHW.ConnectionType == ConnectionType.USB)
            {
                return;
            }
        
            if (calibrationModeOn)
            {
                BootDspForCalibration();
            }
            else
            {
                BootDspForImp();
            }
            sw.Stop();
        }

        public void Import(XmlElement root, ImportExportOption options)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public XmlDocument Export(ImportExportOption options)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Export(XmlElement target, ImportExportOption options)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Reload()
        {
            Parameters param = new Parameters();
            hardware.Communication.SendCommand((ushort)Command.ReloadCalibrationData, ref param); // Read calibration values
            calibrationSetup.Load();
        }

        public void Save()
        {
            // Cleared first because CalibrationDataSaved only ORs error bits into it.
            ErrorCodeSave = ErrorCodeSave.NoErrors;
            calibrationWritten.Reset();
            
            // Send current date
            Parameters param = new Parameters();
            param.Write(TitanHardware.WriteRawDate(DateTime.Now));
            hardware.Communication.SendCommand((ushort)Command.SetTimeOfCalibration, ref param); // Write Date

            param.Clear();
            // The pair (0, 1) sent with SetCalibrationMode writes the calibration values. The pair
            // (1, 0), also sent after booting, restores parameters.
            param.Write((short)0);
            param.Write((short)1);
            
            hardware.Communication.SendCommand((ushort)Command.SetCalibrationMode, ref param); // (Global) Write calibration values

            // The wait's result is not checked. If no saved-data event arrives within 10 seconds,
            // the restore is still sent, and the method throws only if an error was already
            // recorded.
            calibrationWritten.WaitOne(10000, false);

            param.Clear();
            param.Write((short)1);
            param.Write((short)0);
            hardware.Communication.SendCommand((ushort)Command.SetCalibrationMode, ref param); // Restore Parameters

            // Throws only after the restore command, so the device has left write mode even when
            // saving failed.
            if(ErrorCodeSave != ErrorCodeSave.NoErrors)
            {
                throw new System.IO.IOException("Error saving data: " + ErrorCodeSave);
            }

        }

        /// <summary>
        /// Error code from the last saving
        /// </summary>
        public ErrorCodeSave ErrorCodeSave
        {
            get;
            set;
        }

        /// <summary>
        /// If some calibration info could not be loaded from memory with last 'Connect()'.
        /// </summary>
        public CalibrationLoadFailed CalibrationLoadFailed
        {
            get;
            set;
        }


        #endregion

        #region Private Methods

        private void BootDspForCalibration()
        {
            calibrationSetup.BootedWithCalibrationFirmware();

            // Cleared before sending so that a status change from an earlier boot cannot end the
            // wait.
            bootDone = false;

            Parameters param = new Parameters();
            param.Write((byte)BootProgram.Calibration);
            hardware.Communication.SendCommand((ushort)Command.BootDsp, ref param); // Enter Calibration Mode

            DateTime timeout = DateTime.Now.AddSeconds(10);
            // Polls every millisecond for up to 10 seconds while BootDone sets the flag from the
            // event path.
            while (bootDone == false && timeout > DateTime.Now)
            {
                Thread.Sleep(1);
            }
            if (!bootDone)
            {
                throw new DspNotBootedException("Calibration Mode");
            }

            param.Clear();
            param.Write((short)1);
            param.Write((short)0);

            // When BootDone ran with calibrationModeOn set, it has already sent this same restore
            // command, so the device receives it twice.
            hardware.Communication.SendCommand((ushort)Command.SetCalibrationMode, ref param); // Restore Parameters
        }

        private void BootDspForImp()
        {
            calibrationSetup.BootedWithImpFirmware();

            bootDone = false;

            Parameters param = new Parameters();
            param.Write((byte)BootProgram.Impedance);
            hardware.Communication.SendCommand((ushort)Command.BootDsp, ref param); // Leave Calibration Mode

            DateTime timeout = DateTime.Now.AddSeconds(10);
            while (bootDone == false && timeout > DateTime.Now)
            {
                Thread.Sleep(1);
            }
            if (!bootDone)
            {
                throw new DspNotBootedException("Imp Mode");
            }
        }

        /// <summary>
        /// Handles the setup's ProbeShoulderBoxStatusChanged event, which serves here as the
        /// boot-finished signal; the status arguments are ignored.
        /// </summary>
        private void BootDone(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            bootDone = true;

            if (calibrationModeOn)
            {
                Parameters param = new Parameters();
                param.Write((short)1);
                param.Write((short)0);
                hardware.Communication.SendCommand((ushort)Command.SetCalibrationMode, ref param); // Restore Parameters
            }
        }

        private void CalibrationDataSaved(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // The reply holds four shorts: headset, shoulder box, probe and cable box. A non-zero
            // value marks that component as failed.
            short headsetOkay = parameters.ReadInt16();
            short shoulderBoxOkay = parameters.ReadInt16();
            short probeOkay = parameters.ReadInt16();
            short cableBoxOkay = parameters.ReadInt16();

            // Component errors are only checked when the headset value is non-zero; otherwise
            // ErrorCodeSave stays NoErrors.
            if (headsetOkay != 0)
            {
                // Probe and shoulder box errors count only when the setup reports that unit's
                // status as on.
                if (calibrationSetup.ProbeStatusOn && probeOkay != 0)
                {
                    ErrorCodeSave |= ErrorCodeSave.ProbeError;
                }
                if (calibrationSetup.ShoulderBoxStatusOn && shoulderBoxOkay != 0)
                {

                    ErrorCodeSave |= ErrorCodeSave.ShoulderBoxError;
                }
                if (cableBoxOkay != 0)
                {
                    CableType cableType = calibrationSetup.CableType;
                    // Cable box errors are ignored for these three cable types.
                    if (cableType != CableType.Austdiop_Box_Cable_left
                        && cableType != CableType.Austdiop_Box_Cable_right
                        && cableType != CableType.TwoDigitalOutputBox_External_Digital
                        )
                    {
                        ErrorCodeSave |= ErrorCodeSave.CableBoxError;
                    }
                }
            }

            // Signalled in every case, so Save stops waiting as soon as the reply is processed.
            calibrationWritten.Set();
        }

        #endregion
    }
}
