using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.ABRIS.ABRISLogic
{
    /// <summary>
    /// Runs the ABRIS screening test on the instrument and keeps the session it fills: per ear the
    /// detection curves, electrode impedances, residual noise and result, judged by
    /// <see cref="ResultRules"/>. A shared instance, used by the module's screen and its controls.
    /// Its events may be raised on the instrument's thread.
    /// </summary>
    public class TestManager
    {
        private const string TestName = "ABRIS";

        /// <summary>
        /// The instrument's EEG samples are tenths of a microvolt; the instrument's ABRIS
        /// measurement reports microvolts, the module's limits and displays take the samples.
        /// </summary>
        public const double RawPerMicrovolt = 10;

        private static TestManager testManager;

        private readonly object lockObject = new object();
        private EarSide earSide = EarSide.Right;
        private IGeneralHardware hardware;
        private AbrisSession liveSession = new AbrisSession();
        private EarSide testedSide;
        private IAbrisProtocolSettings runningProtocol;
        private double maxRightHi;
        private double maxRightLo;
        private double maxLeftHi;
        private double maxLeftLo;
        private int residualNoise;
        private IABRISMeasurement measurement;

        private TestManager()
        {
            CurrentSession = liveSession;
        }

        #region Events

        public event Action OnClose;

        /// <summary>Raised when the ear under test changes.</summary>
        public event Action OnEarChange;

        /// <summary>The impedances of the vertex, ground and left or mastoid electrodes, and the fourth (0).</summary>
        public event Action<int, int, int, int> OnElectrodeValue;

        public event Action<ElectrodeStatus, ElectrodeStatus, ElectrodeStatus, ElectrodeStatus> OnElectrodeStatus;

        public event Action OnClearGraphs;

        /// <summary>Raised when a stored session is shown.</summary>
        public event Action<AbrisSession> OnLoadSession;

        /// <summary>A block of EEG samples of an ear, its peak and its noise state.</summary>
        public event Action<EarSide, double[], int, NoiseState> OnRawData;

        /// <summary>A new detection point of a curve with the ear's result so far.</summary>
        public event Action<ReadyData> OnReadyData;

        public event Action OnStartTest;

        /// <summary>Raised when a test has ended, with the ears it tested.</summary>
        public event Action<EarSide> OnEndTest;

        #endregion

        #region Properties

        public SettingHolder SettingHolderObj => SettingHolder.Instance();

        public LicenseHolder LicenseHolderObj => LicenseHolder.Instance();

        public ISuiteLogic SuiteControl { get; set; }

        /// <summary>
        /// The instrument the tests run on; setting it reads its licence.
        /// </summary>
        public IGeneralHardware Hardware
        {
            get { return hardware; }
            set
            {
                hardware = value;
                LicenseHolderObj.ReadLicense(value);
            }
        }

        /// <summary>
        /// The ear the next test runs on (Both for simultaneous binaural testing).
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                if (earSide == value)
                {
                    return;
                }

                earSide = value;
                OnEarChange?.Invoke();
            }
        }

        /// <summary>Whether a stored session is shown instead of the current one.</summary>
        public bool IsHistoricMode { get; private set; }

        /// <summary>The samples of an EEG block as the banner draws them.</summary>
        public int RawDataSize => ABRISConstants.sampleLength;

        /// <summary>The display scale the black display found for its DPI.</summary>
        public double DisplayXFactor { get; set; } = 1;

        public bool IsRunning { get; private set; }

        /// <summary>
        /// The session shown: the current one, or the stored one in historic mode.
        /// </summary>
        public AbrisSession CurrentSession { get; private set; }

        #endregion

        public static TestManager Instance()
        {
            return testManager ?? (testManager = new TestManager());
        }

        /// <summary>
        /// Takes a new rejection level for the protocol in use and the running test.
        /// </summary>
        public void SetRejectionLevel(double level)
        {
            SettingHolderObj.ProtocolSettings.RejectionLevel = level;
            SetMeasurementRejectionLevel(level);
        }

        /// <summary>
        /// Starts a screening test with the protocol in use on the ear set (both ears for
        /// simultaneous binaural testing). Returns false when a test runs, no instrument is there,
        /// the protocol is not licensed or the instrument cannot run it.
        /// </summary>
        public bool StartTest()
        {
            var protocol = SettingHolderObj.ProtocolSettings;
            if (IsRunning || hardware == null || protocol == null || !LicenseHolderObj.IsLicensed(protocol))
            {
                return false;
            }

            RestoreCurrentSession();

            // A protocol for simultaneous binaural testing tests both ears; a monaural one an ear.
            if (protocol.TestSimultaniously)
            {
                EarSide = EarSide.Both;
            }
            else if (earSide == EarSide.Both)
            {
                EarSide = EarSide.Right;
            }

            lock (lockObject)
            {
                testedSide = earSide;
                runningProtocol = protocol.Copy;
                maxRightHi = maxRightLo = maxLeftHi = maxLeftLo = 0;
                residualNoise = -1;
                liveSession.Clear(testedSide);
                liveSession.SetProtocolSettings(runningProtocol, testedSide);
                liveSession.SetTransducer(SettingHolderObj.GeneralSettings.LeftTransducer.transducer, EarSide.Left);
                liveSession.SetTransducer(SettingHolderObj.GeneralSettings.RightTransducer.transducer, EarSide.Right);
                liveSession.SetResult(new ABRISTestResult { Hi_or_both = TestResult.UNFINISHED, Lo = UsesLowCurve ? TestResult.UNFINISHED : TestResult.NOT_USED }, testedSide);
            }

            OnClearGraphs?.Invoke();
            if (!StartMeasurement(runningProtocol, testedSide))
            {
                return false;
            }

            IsRunning = true;
            OnStartTest?.Invoke();
            return true;
        }

        /// <summary>
        /// Stops the running test; curves that have not passed are unfinished.
        /// </summary>
        public void StopTest()
        {
            if (!IsRunning)
            {
                return;
            }

            StopMeasurement(false);
            EndTest(false);
        }

        /// <summary>
        /// Starts a new current session, keeping nothing of the last one.
        /// </summary>
        public void ClearCurrentSession()
        {
            if (IsRunning)
            {
                return;
            }

            liveSession = new AbrisSession();
            RestoreCurrentSession();
            OnClearGraphs?.Invoke();
        }

        /// <summary>
        /// Shows a stored session (historic mode) until the current session is restored.
        /// </summary>
        public void LoadSession(AbrisSession session)
        {
            if (IsRunning)
            {
                return;
            }

            IsHistoricMode = true;
            CurrentSession = session;
            OnLoadSession?.Invoke(session);
        }

        /// <summary>
        /// Leaves historic mode and shows the current session again.
        /// </summary>
        public void RestoreCurrentSession()
        {
            IsHistoricMode = false;
            CurrentSession = liveSession;
        }

        /// <summary>
        /// Writes the current session into the database session: name, module, protocol and one
        /// ABRIS test holding the session data document; the session becomes the saved one.
        /// </summary>
        public ISession SaveCurrentSession(ISession session)
        {
            var abrisSession = liveSession;
            session.Name = abrisSession.Name;
            session.ModuleId = ModuleId.ABRIS.ToGuid();
            var protocol = abrisSession.GetProtocolSettings();
            if (protocol != null && session.Protocol != null)
            {
                var protocolDocument = XmlHelper.CreateDocument("Settings");
                protocol.SaveToXML(protocolDocument.DocumentElement);
                session.Protocol.Name = protocol.Name;
                session.Protocol.UniqueId = protocol.Guid;
                session.Protocol.ModuleId = session.ModuleId;
                session.Protocol.Settings = protocolDocument.ToBytes();
            }

            var data = XmlHelper.CreateDocument("SaData", "SaData.xsd", "2");
            abrisSession.SaveToXML(data.DocumentElement);
            var test = session.GetInstance<ITest>();
            test.Name = TestName;
            test.EarSideId = (int)GetEarSideId(abrisSession);
            test.Data = data.ToBytes();
            if (!string.IsNullOrEmpty(abrisSession.Report))
            {
                session.Report = abrisSession.Report;
            }

            abrisSession.Session = session;
            abrisSession.IsSaved = true;
            return session;
        }

        /// <summary>
        /// The ABRIS session stored in a database session, or null when it holds no ABRIS test.
        /// </summary>
        public static AbrisSession LoadSession(ISession session)
        {
            var test = session.Tests.FirstOrDefault(item => item.Name == TestName && item.Data != null);
            if (test == null)
            {
                return null;
            }

            var element = XmlHelper.SelectSingleNode(XmlHelper.Load(test.Data).DocumentElement, "Session");
            if (element == null)
            {
                return null;
            }

            var abrisSession = new AbrisSession { Session = session };
            abrisSession.LoadFromXML(element);
            abrisSession.Created = session.CreateDate;
            return abrisSession;
        }

        public void Close()
        {
            StopTest();
            OnClose?.Invoke();
        }

        /// <summary>
        /// Writes the named protocol into a protocol of the instrument: its settings under the
        /// setup, and one test (the instrument's ABRIS test id) with the ABRIS measurement set up
        /// for it. Nothing without an instrument, a protocol or a protocol of that name.
        /// </summary>
        public void GetProtocolSetup(string protocolName, ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol protocol)
        {
            var settings = SettingHolderObj.GetVisibleProtocols().FirstOrDefault(item => item.Name == protocolName);
            if (hardware == null || protocol == null || settings == null)
            {
                return;
            }

            var abrisMeasurement = CreateMeasurement(settings, settings.TestSimultaniously ? EarSide.Both : earSide);
            if (abrisMeasurement == null)
            {
                return;
            }

            settings.SaveToXML(protocol.Setup);
            protocol.AddTest((int)ZALNERO.Common.GeneralHardware.DeviceSync.ModuleId.ABRIS).SetHardwareMeasurements(abrisMeasurement);
        }

        private bool UsesLowCurve => runningProtocol != null && runningProtocol.Stimulitype == StimuliType.HILOCHIRP;

        private static EarSideId GetEarSideId(AbrisSession session)
        {
            bool left = session.HasData(EarSide.Left);
            bool right = session.HasData(EarSide.Right);
            return left && right ? EarSideId.B : right ? EarSideId.R : left ? EarSideId.L : EarSideId.Na;
        }

        #region Measurement data

        /// <summary>
        /// Electrode impedances (ohms) of the ears under test: before the first detection point
        /// they are the impedances before the test, later those after it.
        /// </summary>
        private void ElectrodeImpedances(int vertex, int ground, int leftOrMastoid)
        {
            bool before = !liveSession.HasData(testedSide);
            liveSession.SetElectrodes(testedSide, before, vertex, ground, leftOrMastoid, -1);
            OnElectrodeValue?.Invoke(vertex, ground, leftOrMastoid, 0);
            OnElectrodeStatus?.Invoke(AbrisSession.GetElecStatus(vertex), AbrisSession.GetElecStatus(ground), AbrisSession.GetElecStatus(leftOrMastoid), ElectrodeStatus.Off);
        }

        /// <summary>
        /// A block of EEG samples (the instrument's): its peak against the noise limit, or too
        /// little signal (an electrode off), gives its noise state.
        /// </summary>
        private void RawData(EarSide side, double[] samples, bool rejected)
        {
            int peak = samples.Length == 0 ? 0 : (int)samples.Max(sample => Math.Abs(sample));
            double rms = samples.Length == 0 ? 0 : Math.Sqrt(samples.Average(sample => sample * sample));
            NoiseState state = rejected ? NoiseState.REGULAR_REJECTION
                : peak > ABRISConstants.noiseLimit ? NoiseState.PEAK_EXCEEDED
                : rms < ABRISConstants.minRMS ? NoiseState.TOO_LOW_RMS
                : NoiseState.OK;
            OnRawData?.Invoke(side, samples, peak, state);
        }

        /// <summary>
        /// A detection point of an ear (both ears at once for Both): time in seconds, the detection
        /// in percent of the high (or only) and the low stimulus, and the residual noise. The test
        /// ends when every curve under test has passed or the time limit is reached.
        /// </summary>
        private void DetectionPoint(EarSide side, double time, double percentHi, double percentLo, int noise)
        {
            if (!IsRunning)
            {
                return;
            }

            bool ended;
            lock (lockObject)
            {
                residualNoise = noise;
                foreach (var ear in new[] { EarSide.Right, EarSide.Left })
                {
                    if ((side != EarSide.Both && side != ear) || (testedSide != EarSide.Both && testedSide != ear))
                    {
                        continue;
                    }

                    AddDetection(ear, false, time, percentHi, noise);
                    if (UsesLowCurve)
                    {
                        AddDetection(ear, true, time, percentLo, noise);
                    }
                }

                ended = AllPassed() || time >= runningProtocol.TimeOutSeconds;
            }

            if (ended)
            {
                StopMeasurement(true);
                EndTest(!AllPassed());
            }
        }

        private void AddDetection(EarSide ear, bool isLow, double time, double percent, int noise)
        {
            liveSession.AddPoint(time, percent, isLow, ear);
            double max = UpdateMaximum(ear, isLow, percent);
            var result = new ABRISTestResult(ear == EarSide.Left ? liveSession.LeftResult : liveSession.RightResult);
            var curveResult = ResultRules.GetCurveResult(max, false, noise, runningProtocol.ResidualNoiseLimit);
            if (isLow)
            {
                result.Lo = curveResult;
            }
            else
            {
                result.Hi_or_both = curveResult;
            }

            liveSession.SetResult(result, ear);
            liveSession.SetResidualNoise(noise, ear);
            OnReadyData?.Invoke(new ReadyData
            {
                isLow = isLow,
                time = time,
                value = percent,
                residual = noise,
                globalTestTime = (int)time,
                results = result,
                side = (int)ear
            });
        }

        private double UpdateMaximum(EarSide ear, bool isLow, double percent)
        {
            if (ear == EarSide.Left)
            {
                return isLow ? (maxLeftLo = Math.Max(maxLeftLo, percent)) : (maxLeftHi = Math.Max(maxLeftHi, percent));
            }

            return isLow ? (maxRightLo = Math.Max(maxRightLo, percent)) : (maxRightHi = Math.Max(maxRightHi, percent));
        }

        private bool AllPassed()
        {
            bool right = maxRightHi >= ResultRules.PassPercent && (!UsesLowCurve || maxRightLo >= ResultRules.PassPercent);
            bool left = maxLeftHi >= ResultRules.PassPercent && (!UsesLowCurve || maxLeftLo >= ResultRules.PassPercent);
            return testedSide == EarSide.Both ? right && left : testedSide == EarSide.Left ? left : right;
        }

        /// <summary>
        /// Gives each ear under test its final result and ends the test.
        /// </summary>
        private void EndTest(bool timeLimitReached)
        {
            lock (lockObject)
            {
                if (!IsRunning)
                {
                    return;
                }

                IsRunning = false;
                foreach (var ear in new[] { EarSide.Right, EarSide.Left })
                {
                    if (testedSide != EarSide.Both && testedSide != ear)
                    {
                        continue;
                    }

                    bool left = ear == EarSide.Left;
                    int limit = runningProtocol.ResidualNoiseLimit;
                    liveSession.SetResult(new ABRISTestResult
                    {
                        Hi_or_both = ResultRules.GetCurveResult(left ? maxLeftHi : maxRightHi, timeLimitReached, residualNoise, limit),
                        Lo = UsesLowCurve ? ResultRules.GetCurveResult(left ? maxLeftLo : maxRightLo, timeLimitReached, residualNoise, limit) : TestResult.NOT_USED
                    }, ear);
                }
            }

            OnEndTest?.Invoke(testedSide);
        }

        #endregion

        #region Instrument

        /// <summary>
        /// Sets up the instrument's ABRIS test for the protocol and the ears and starts it; false
        /// when the instrument has no ABRIS test or cannot start it.
        /// </summary>
        private bool StartMeasurement(IAbrisProtocolSettings protocol, EarSide side)
        {
            var abrisMeasurement = CreateMeasurement(protocol, side);
            if (abrisMeasurement == null)
            {
                return false;
            }

            abrisMeasurement.ElectrodeImpedance += Measurement_ElectrodeImpedance;
            abrisMeasurement.Detection += Measurement_Detection;
            abrisMeasurement.Eeg += Measurement_Eeg;
            abrisMeasurement.EndMeasurement += Measurement_EndMeasurement;
            measurement = abrisMeasurement;
            try
            {
                abrisMeasurement.Start();
            }
            catch (GeneralHardwareException)
            {
                Release(abrisMeasurement);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The instrument's ABRIS test set up for the protocol and the ears, or null when the
        /// instrument has none.
        /// </summary>
        private IABRISMeasurement CreateMeasurement(IAbrisProtocolSettings protocol, EarSide side)
        {
            var abrisMeasurement = hardware.CreateMeasurement<IABRISMeasurement>();
            if (abrisMeasurement == null)
            {
                return null;
            }

            abrisMeasurement.Stimulus = (int)protocol.Stimulitype;
            abrisMeasurement.IntensityHigh = protocol.Intensity1;
            abrisMeasurement.IntensityLow = protocol.Intensity2;
            abrisMeasurement.Simultaneous = side == EarSide.Both;
            abrisMeasurement.EarSide = side == EarSide.Left ? Ear.Left : Ear.Right;
            abrisMeasurement.RejectionLevel = protocol.RejectionLevel;
            abrisMeasurement.TestDuration = protocol.TimeOutSeconds;
            return abrisMeasurement;
        }

        /// <summary>
        /// Stops the instrument's test. From the instrument's own thread (one of its events) the
        /// stop runs on another thread, since stopping waits for that thread to end.
        /// </summary>
        private void StopMeasurement(bool fromInstrument)
        {
            var abrisMeasurement = measurement;
            if (abrisMeasurement == null)
            {
                return;
            }

            Release(abrisMeasurement);
            if (fromInstrument)
            {
                Task.Run(() => abrisMeasurement.Stop());
            }
            else if (abrisMeasurement.Running)
            {
                abrisMeasurement.Stop();
            }
        }

        private void SetMeasurementRejectionLevel(double level)
        {
            var abrisMeasurement = measurement;
            if (abrisMeasurement != null)
            {
                abrisMeasurement.RejectionLevel = level;
            }
        }

        private void Release(IABRISMeasurement abrisMeasurement)
        {
            abrisMeasurement.ElectrodeImpedance -= Measurement_ElectrodeImpedance;
            abrisMeasurement.Detection -= Measurement_Detection;
            abrisMeasurement.Eeg -= Measurement_Eeg;
            abrisMeasurement.EndMeasurement -= Measurement_EndMeasurement;
            if (measurement == abrisMeasurement)
            {
                measurement = null;
            }
        }

        /// <summary>
        /// The instrument reports kilohms; the session and the display keep ohms.
        /// </summary>
        private void Measurement_ElectrodeImpedance(double vertex, double ground, double leftOrMastoid)
        {
            ElectrodeImpedances(ToOhms(vertex), ToOhms(ground), ToOhms(leftOrMastoid));
        }

        private static int ToOhms(double kiloOhms)
        {
            return (int)Math.Round(kiloOhms * 1000);
        }

        private void Measurement_Detection(Ear ear, double time, double percentHigh, double percentLow, int noise)
        {
            DetectionPoint(ToEarSide(ear), time, percentHigh, percentLow, noise);
        }

        private void Measurement_Eeg(Ear ear, double[] microvolts, bool rejected)
        {
            RawData(ToEarSide(ear), microvolts.Select(sample => sample * RawPerMicrovolt).ToArray(), rejected);
        }

        /// <summary>
        /// The instrument ended the test: without error at its time limit, with an error (an
        /// electrode off, the connection lost) before it.
        /// </summary>
        private void Measurement_EndMeasurement(int errorCode)
        {
            var abrisMeasurement = measurement;
            if (abrisMeasurement != null)
            {
                Release(abrisMeasurement);
            }

            EndTest(errorCode == 0 && !AllPassed());
        }

        private static EarSide ToEarSide(Ear ear)
        {
            return ear == Ear.Left || ear == Ear.OtosuiteLeft ? EarSide.Left
                : ear == Ear.Right || ear == Ear.OtosuiteRight ? EarSide.Right
                : EarSide.Both;
        }

        #endregion
    }
}
