/*
 * Runs a wide-band calibration over four tubes; each tube is measured first in infant mode and
 * then in adult mode. Start does nothing but raise CalibrationPaused until Continue is called.
 * After that it registers for resonance events and sends the tube box setting. Each event goes to
 * HandleNewMeasurement with the current tube and mode, which stores one waveform per slot. The
 * next event on a filled slot either switches to adult mode or moves on to the next tube. When all
 * eight slots are filled, NewWBCalibration runs for both modes; results within MaxAcceptableError
 * are written to the DSP, and otherwise a text log goes to a temp file.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class WideBandCalibration2 : MeasurementBase, IWideBandCalibration2
    {
        public event Action<string> OnUpdateStatus;
        /// <summary>
        /// One slot per tube, null until that tube's waveform has been stored for the mode.
        /// </summary>
        private readonly double[][] waveFormDataAdult = new double[4][];
        private readonly double[][] waveFormDataInfant = new double[4][];
        private IStandardCommunication communication;
        /// <summary>
        /// Timestamped entries for the current run; they are written out only when the results fail
        /// the error limit.
        /// </summary>
        private readonly IList<string> logs = new List<string>();

        /// <summary>
        /// Fixed ranges reported through the interface; both results' MaxError must be within
        /// MaxAcceptableError for success.
        /// </summary>
        public int MinTemperature => 15;
        public int MaxTemperature => 35;
        public int MinAltitude => 0;
        public int MaxAltitude => 2500;
        public double MaxAcceptableError => 0.1; //in dPa
        /// <summary>
        /// Zero-based tube index from 0 to 3. It advances after each tube's adult step and goes
        /// back to 0 when a run finishes or on Reset.
        /// </summary>
        public int Tube { get; private set; }
        public double Temperature { get; set; }
        public double Altitude { get; set; }
        public IWBCalibrationResult InfantResult { get; private set; }
        public IWBCalibrationResult AdultResult { get; private set; }

        public bool IsSuccess
        {
            get; private set;
        }

        public event Action CalibrationPaused;

        public WideBandCalibration2(IHardware hardware) : base(hardware)
        {
            // These defaults are passed to the calculation unless the caller changes them.
            Temperature = 23;
            Altitude = 0;
        }

        public override int MeasurementId => 131081;

        public override Type GetInterfaceType => typeof(IWideBandCalibration2);

        /// <summary>
        /// Mode of the measurement in progress, set by StartMeasurement and read when each event
        /// arrives.
        /// </summary>
        private bool IsAdult { get; set; }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            //We always want a manual start, after the user has positioned the probe right
            if (!continueCalled)
            {
                CalibrationPaused?.Invoke();
                return;
            }

            communication = comm;
            communication.SetEventReceiver(EventCode.NewResonanceMeasurement, Event_NewMeasurement);

            // Tube 0 with an infant result already present means an earlier run finished, so its
            // data is cleared first.
            if (Tube == 0 && InfantResult != null)
            {
                ClearMeasurements();
            }

            OnUpdateStatus?.Invoke($"Tube {Tube+1}");
            // Every tube starts in infant mode.
            StartMeasurement(false);
        }

        /// <summary>
        /// Gate for Start: only Continue sets it, and Reset and the end of a run clear it.
        /// </summary>
        bool continueCalled = false;
        public void Continue()
        {
            continueCalled = true;
            // Once the flag is set, the Start override no longer stops at its pause check.
            Start();
        }

        public void Reset()
        {
            ClearMeasurements();
            Tube = 0;
            continueCalled = false;
        }

        private void StartMeasurement(bool isAdult)
        {
            IsAdult = isAdult;
            OnUpdateStatus?.Invoke(IsAdult ? " - Adult" : " - Infant");
            Parameters parameters = GetParametersForTube();
            communication.SendCommand(ZALNERO.Common.GeneralHardware.Common.HardwareCommand.WriteTptBoxSetting, ref parameters);
        }

        private void ClearMeasurements()
        {
            for (int i = 0; i < waveFormDataInfant.Length; i++)
                waveFormDataInfant[i] = null;
            for (int i = 0; i < waveFormDataAdult.Length; i++)
                waveFormDataAdult[i] = null;
            InfantResult = AdultResult = null;
            IsSuccess = false;
            logs.Clear();
            OnUpdateStatus?.Invoke(Environment.NewLine + Environment.NewLine);
        }

        private Parameters GetParametersForTube()
        {
            // Tubes 0 and 3 are long; tubes 1 and 2 are short.
            bool isLongTube = Tube == 0 || Tube == 3;
            Parameters parameters = new Parameters();
            // The payload is the adult flag, the long-tube flag, then a zero written as an int.
            parameters.Write((short)(IsAdult ? 1 : 0));
            parameters.Write((short)(isLongTube ? 1 : 0));
            parameters.Write(0);
            return parameters;
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException();
        }

        public override bool GetFeatureSupported(string name)
        {
            return false;
        }

        /// <summary>
        /// Sends two header-plus-buffer pairs: the incident curve with selector 0 and the source
        /// reflectance with selector 1, each with its own scale. BinaryWriter writes each short
        /// little-endian.
        /// </summary>
        private void WriteCalibrationToDsp(bool largeDiameter, short[] incident, float scaleIncident, short[] sourceReflectance, float scaleSourceReflectance)
        {
            Parameters parameters = new Parameters();
            parameters.Write((short)0x0800);
            parameters.Write((short)(largeDiameter ? 1 : 0));
            parameters.Write((short)0x0000);
            parameters.Write(scaleIncident);
            communication.SendCommand(ZALNERO.Common.GeneralHardware.Common.HardwareCommand.CalibWBLayer2, ref parameters);

            using (var memoryStream = new MemoryStream())
            using (var binaryWriter = new BinaryWriter(memoryStream))
            {
                foreach (short value in incident)
                    binaryWriter.Write(value);

                binaryWriter.Flush();
                memoryStream.Position = 0;

                communication.SendCommand(ZALNERO.Common.GeneralHardware.Common.HardwareCommand.SetBuffer, ref parameters, memoryStream, 0x800);
            }

            parameters = new Parameters();
            parameters.Write((short)0x0800);
            parameters.Write((short)(largeDiameter ? 1 : 0));
            parameters.Write((short)0x0001);
            parameters.Write(scaleSourceReflectance);
            communication.SendCommand(ZALNERO.Common.GeneralHardware.Common.HardwareCommand.CalibWBLayer2, ref parameters);

            using (var memoryStream = new MemoryStream())
            using (var binaryWriter = new BinaryWriter(memoryStream))
            {
                foreach (short value in sourceReflectance)
                    binaryWriter.Write(value);

                binaryWriter.Flush();
                memoryStream.Position = 0;
                communication.SendCommand(ZALNERO.Common.GeneralHardware.Common.HardwareCommand.SetBuffer, ref parameters, memoryStream, 0x800);
            }
        }

        /// <summary>
        /// The log holds both results formatted with their labels, followed by the collected
        /// entries joined by newlines.
        /// </summary>
        private void WriteCalibrationLog(IWBCalibrationResult infantResult, IWBCalibrationResult adultResult)
        {
            string infant = infantResult.ToString("Infant");
            string adult = adultResult.ToString("Adult");
            string logText = "%INFANT:" + Environment.NewLine + infant +
                Environment.NewLine + "%ADULT:" + Environment.NewLine + adult;
            logText += string.Join(Environment.NewLine, logs);
            var fileName = Path.GetTempFileName();
            File.WriteAllText(fileName, logText);
        }

        /// <summary>
        /// Each tube takes four events in order: infant stored, infant repeat (switches to adult),
        /// adult stored, adult repeat (advances or finishes). For example, an adult repeat on tube
        /// 2 raises Tube to 3 and pauses.
        /// </summary>
        private void HandleNewMeasurement(Stream dataStream, int dataLength, int tube, bool isAdult)
        {
            //This probe is in wrong position for this calibration step, skip it
            if (!isAdult && waveFormDataInfant[tube] != null)
            {
                AddDataLog("Skipped", IsAdult, dataStream.ToDoubleArray(dataLength));
                StartMeasurement(true);
                return;
            }
            if (isAdult && waveFormDataAdult[tube] != null)
            {
                AddDataLog("Skipped", IsAdult, dataStream.ToDoubleArray(dataLength));
                OnUpdateStatus?.Invoke(" - Done\r\n");
                // The calculations run only when all eight slots are filled; otherwise the next
                // tube starts when Start runs again.
                if (waveFormDataInfant.All(x => x != null) && waveFormDataAdult.All(x => x != null))
                {
                    OnUpdateStatus?.Invoke("Calculating infant calibration...\r\n");
                    InfantResult = NewWBCalibration.DoCalibration(waveFormDataInfant, Temperature, Altitude, false);
                    OnUpdateStatus?.Invoke("Calculating adult calibration...\r\n");

                    AdultResult = NewWBCalibration.DoCalibration(waveFormDataAdult, Temperature, Altitude, true);

                    // For example, an infant MaxError of 0.05 and an adult MaxError of 0.12 fail,
                    // because 0.12 is over 0.1.
                    IsSuccess = InfantResult.MaxError <= MaxAcceptableError && AdultResult.MaxError <= MaxAcceptableError;
                    if (IsSuccess)
                    {
                        // The infant result is written with the small-diameter flag and the adult
                        // result with the large one.
                        WriteCalibrationToDsp(false, InfantResult.Incident, InfantResult.IncidentScale, InfantResult.Reflectance, InfantResult.ReflectanceScale);
                        WriteCalibrationToDsp(true, AdultResult.Incident, AdultResult.IncidentScale, AdultResult.Reflectance, AdultResult.ReflectanceScale);
                    }
                    else
                    {
                        WriteCalibrationLog(InfantResult, AdultResult);
                    }
                    // Sets up a new run; clearing continueCalled makes the next Start pause.
                    Tube = 0;
                    continueCalled = false;
                    MeasurementEnded(ErrorCode.None);
                }
                else
                {
                    Tube++;
                    CalibrationPaused?.Invoke();
                }
                return;
            }
            // The first event for an empty slot only stores its waveform, and no new command is
            // sent.
            var target = isAdult ? waveFormDataAdult : waveFormDataInfant;
            target[tube] = dataStream.ToDoubleArray(dataLength);
            AddDataLog("Data for", IsAdult, target[tube]);


        }

        private void Event_NewMeasurement(ushort command, Parameters parameters, Stream dataStream, int dataLength)
        {
            HandleNewMeasurement(dataStream, dataLength, Tube, IsAdult);
        }

        private void AddDataLog(string label, bool isAdult, IEnumerable<double> data)
        {
            // Shows the tube 1-based and the data as comma-separated values.
            AddLogEntry($"{label} {(isAdult ? "Adult" : "Infant")}, Tube {Tube + 1}:{Environment.NewLine} {string.Join(",", data)}{Environment.NewLine}");
        }

        private void AddLogEntry(string entry)
        {
            // Prefixes the local date and time in the current culture's short date and long time
            // formats.
            logs.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + ": " + entry);
        }
    }
}
