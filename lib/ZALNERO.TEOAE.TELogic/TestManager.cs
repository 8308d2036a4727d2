using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Logging;
using Logging.LogEntryIdentifiers;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using IProtocol = ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol;
using ProbeStatus = ZALNERO.Common.GeneralHardware.TEOAE.ProbeStatus;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;
using SyncSession = ZALNERO.Common.GeneralHardware.DeviceSync.ISession;
using TEStimulusType = ZALNERO.TEOAE.TECommon.StimulusType;
using TestStatus = ZALNERO.TEOAE.TECommon.TestStatus;

namespace ZALNERO.TEOAE.TELogic
{
    /// <summary>
    /// Runs the TE tests of the current session on the instrument: sends a test's settings and
    /// bands, starts, pauses, extends and stops it, stores what the instrument sends into the
    /// session's test for the ear, and tells the screens. It also holds the protocols, the
    /// sessions and the norm data sheets of the module.
    /// </summary>
    public class TestManager : ITestLogger
    {
        private static TestManager instance;

        private readonly IConfiguration configuration;

        private readonly object lockObject = new object();

        private IGeneralHardware hardware;

        private ITEOAEMeasurement measurement;

        private IShoulderBoxButton shoulderBoxButton;

        private int currentTestIndex;

        private int runningTestIndex = -1;

        private EarSide runningEar;

        private DateTime startTime;

        private EarSide syncSide = EarSide.Right;

        private bool isSyncData;

        private readonly List<ITEOAEMeasurement> syncMeasurements = new List<ITEOAEMeasurement>();

        private TestManager(IConfiguration configuration)
        {
            this.configuration = configuration;
            EarSide = EarSide.Right;
            TestStatus = TestStatus.Ended;
            EchoViewType = EchoViewType.OriginalBar;
            NormDataCollections = new List<ITENormDataCollection>();
            DataManagerObj = new DataManager(() => IsHistoric, iscurrent => OnTmSessionLoaded?.Invoke(iscurrent));
            SettingHolderObj = new SettingHolder(TEConstants.ModuleDataPath, ApplyProtocol);
            LoadNormData();
        }

        public event Action<ITestSummaryClass> TestLoggerEvent;

        /// <summary>
        /// The current protocol was loaded into the current session.
        /// </summary>
        public event Action OnProtocolLoaded;

        /// <summary>
        /// Another test was chosen: its index, and whether the screens keep their view settings.
        /// </summary>
        public event Action<int, bool> OnTestIndexChange;

        /// <summary>
        /// A test started; true when a test was extended.
        /// </summary>
        public event Action<bool> OnStartTest;

        public event OnTEDataReadyDelegate OnRunningData;

        /// <summary>
        /// New buffers, spectra or band levels are in the test at the index.
        /// </summary>
        public event Action<int> OnBulkData;

        public event OnTEOAEProbeDelegate OnProbeStatus;

        public event Action<TEProbeData> OnProbeData;

        public event OnEndTestDelegate OnEndTest;

        /// <summary>
        /// A session was loaded; true for the session being measured.
        /// </summary>
        public event Action<bool> OnTmSessionLoaded;

        /// <summary>
        /// The shoulder box button was pressed (1) or released (2).
        /// </summary>
        public event Action<int> OnShoulderBoxButtonPush;

        public SettingHolder SettingHolderObj { get; }

        public DataManager DataManagerObj { get; }

        public ISuiteLogic SuiteControl { get; set; }

        /// <summary>
        /// The norm data sheets found in the module's NormData folder and added since.
        /// </summary>
        public List<ITENormDataCollection> NormDataCollections { get; }

        /// <summary>
        /// The sheet drawn with the results.
        /// </summary>
        public string NormDataGuid { get; set; }

        public TestStatus TestStatus { get; private set; }

        /// <summary>
        /// The ear the next test measures.
        /// </summary>
        public EarSide EarSide { get; set; }

        /// <summary>
        /// Whether a stored session is viewed instead of the one being measured.
        /// </summary>
        public bool IsHistoric { get; set; }

        public bool IsSimulated { get; set; }

        /// <summary>
        /// Whether the running test was extended past its stop criteria.
        /// </summary>
        public bool IsExtended { get; private set; }

        /// <summary>
        /// Whether tests start without waiting for a good probe fit.
        /// </summary>
        public bool ForcedStart { get; set; }

        public bool ShowSummary { get; set; }

        /// <summary>
        /// How the TE response is shown.
        /// </summary>
        public EchoViewType EchoViewType { get; set; }

        /// <summary>
        /// The test shown and measured next; setting another one tells the screens.
        /// </summary>
        public int CurrentTestIndex
        {
            get { return currentTestIndex; }
            set
            {
                currentTestIndex = value;
                if (value >= 0)
                {
                    OnTestIndexChange?.Invoke(value, false);
                }
            }
        }

        /// <summary>
        /// The instrument the tests run on; none stops any test.
        /// </summary>
        /// <summary>
        /// Whether the module is shown, so the instrument's TE measurement is held.
        /// </summary>
        private bool isActive;

        public IGeneralHardware Hardware
        {
            get { return hardware; }
            set
            {
                if (ReferenceEquals(hardware, value))
                {
                    return;
                }

                ReleaseMeasurement();
                hardware = value;
                LicenseManager.Instance().ReadLicense(value);
                // The suite hands over the instrument after the module was shown, too.
                if (isActive)
                {
                    OpenMeasurement();
                }
            }
        }

        /// <summary>
        /// The manager of the module, made on first use.
        /// </summary>
        public static TestManager Instance(IConfiguration configuration)
        {
            return instance ?? (instance = new TestManager(configuration));
        }

        public bool HasLicense(LicenseType licenseType)
        {
            return LicenseManager.Instance().HasLicense(licenseType);
        }

        /// <summary>
        /// A norm data sheet by its identity; an empty identity gives the sheet drawn with the results.
        /// </summary>
        public ITENormDataCollection GetNormData(string guid)
        {
            string wanted = string.IsNullOrEmpty(guid) ? NormDataGuid : guid;
            return NormDataCollections.FirstOrDefault(collection => collection.Guid == wanted);
        }

        /// <summary>
        /// Opens the instrument's TE measurement and listens to it while the module is shown.
        /// </summary>
        public void Activate()
        {
            isActive = true;
            OpenMeasurement();
        }

        private void OpenMeasurement()
        {
            lock (lockObject)
            {
                if (hardware == null || measurement != null)
                {
                    return;
                }

                measurement = hardware.CreateMeasurement<ITEOAEMeasurement>();
                if (measurement == null)
                {
                    return;
                }

                measurement.onTEDataReady += Measurement_onTEDataReady;
                measurement.onTEBulkData += Measurement_onTEBulkData;
                measurement.onTEBandData += Measurement_onTEBandData;
                measurement.onTEEndTest += Measurement_onTEEndTest;
                measurement.onTEProbeStatus += Measurement_onTEProbeStatus;
                measurement.EndMeasurement += Measurement_EndMeasurement;
                measurement.Activate();
                measurement.EarSide = ToEar(EarSide);

                shoulderBoxButton = hardware.GetInterface<IShoulderBoxButton>();
                if (shoulderBoxButton != null)
                {
                    shoulderBoxButton.ShoulderBoxButtonPushed += ShoulderBoxButton_ShoulderBoxButtonPushed;
                }
            }
        }

        /// <summary>
        /// Stops a running test and lets go of the instrument's TE measurement.
        /// </summary>
        public void DeActivate()
        {
            isActive = false;
            if (TestStatus != TestStatus.Ended)
            {
                StopTest();
            }

            ReleaseMeasurement();
        }

        /// <summary>
        /// Starts the current test in the current ear: the test's earlier result in that ear is
        /// dropped, its settings and bands go to the instrument. False when no test can start.
        /// </summary>
        public bool StartTest()
        {
            TETest test;
            lock (lockObject)
            {
                if (measurement == null || TestStatus != TestStatus.Ended || IsHistoric || !HasLicense(LicenseType.AabrOaeTymp))
                {
                    return false;
                }

                TeSession session = DataManagerObj.CurrentSession;
                if (session == null || currentTestIndex < 0 || currentTestIndex >= session.Tests.Count)
                {
                    return false;
                }

                test = session.Tests[currentTestIndex];
                test.Clear(EarSide);
                runningTestIndex = currentTestIndex;
                runningEar = EarSide;
                IsExtended = false;
                isSyncData = false;
                ConfigureMeasurement(measurement, test.Settings, runningTestIndex);
                measurement.EarSide = ToEar(EarSide);
                measurement.ForcedStart = ForcedStart || test.GetForcedStart(EarSide);
                test.SetForcedStart(EarSide, measurement.ForcedStart);
                startTime = DateTime.Now;
                TestStatus = TestStatus.Running;
            }

            measurement.Start();
            OnStartTest?.Invoke(false);
            DoAnalyticLog(LogAction.StartOfTest, test, SettingHolderObj.CurrentProtocol?.Name, EarSide);
            return true;
        }

        /// <summary>
        /// Stops the running test by hand: what it measured so far is its result.
        /// </summary>
        public void StopTest()
        {
            EndRunningTest(true);
        }

        public void PauseTest()
        {
            if (TestStatus == TestStatus.Running && measurement != null)
            {
                measurement.Pause();
                TestStatus = TestStatus.Paused;
            }
        }

        public void ResumeTest()
        {
            if ((TestStatus == TestStatus.Paused || TestStatus == TestStatus.Running) && measurement != null)
            {
                measurement.Resume();
                TestStatus = TestStatus.Running;
            }
        }

        /// <summary>
        /// Lets the ended test of the current ear measure on past its stop criteria.
        /// </summary>
        public void ExtendTest()
        {
            lock (lockObject)
            {
                TETest test = RunningTest;
                if (measurement == null || TestStatus != TestStatus.Ended || test == null || runningTestIndex != currentTestIndex)
                {
                    return;
                }

                test.ExtendedRun = true;
                test.GetEar(runningEar).Ended = false;
                IsExtended = true;
                TestStatus = TestStatus.Running;
            }

            measurement.Extend();
            OnStartTest?.Invoke(true);
        }

        /// <summary>
        /// Lets the running test go on without its time limit.
        /// </summary>
        public void DisableTimer()
        {
            if (TestStatus == TestStatus.Running || TestStatus == TestStatus.Paused)
            {
                measurement?.DisableTimer();
            }
        }

        /// <summary>
        /// Sends the current test's acceptable noise level to the instrument.
        /// </summary>
        public void SendRejectionLevel()
        {
            TeSession session = DataManagerObj.CurrentSession;
            if (measurement == null || session == null || currentTestIndex < 0 || currentTestIndex >= session.Tests.Count)
            {
                return;
            }

            measurement.NewMaxNoiseLevel(session.Tests[currentTestIndex].Settings.MaxNoiseLevel);
        }

        /// <summary>
        /// Writes the session on screen into the database session.
        /// </summary>
        public ISession SaveCurrentSession(ISession session)
        {
            TeSession current = IsHistoric ? DataManagerObj.CurrentSessionInHistoric : DataManagerObj.CurrentSession;
            return TeSession.GetISession(session, current, configuration);
        }

        /// <summary>
        /// Reports a test action with the levels of the ear's bands to the suite's test loggers.
        /// </summary>
        public void DoAnalyticLog(LogAction action, TETest test, string protocolName, EarSide side)
        {
            Action<ITestSummaryClass> dispatcher = TestLoggerEvent;
            if (dispatcher == null || test == null || isSyncData)
            {
                return;
            }

            var entries = new List<string>();
            for (int i = 0; i < test.Settings.TestLineData.Count; i++)
            {
                TEBandResult band = test.GetBandLevels(side, test.Settings.TestLineData[i]);
                if (band == null)
                {
                    continue;
                }

                IOAELogger entry = new OAEEntryClass
                {
                    Frequency = band.StartFrequency.ToString(CultureInfo.InvariantCulture) + "-" + band.EndFrequency.ToString(CultureInfo.InvariantCulture),
                    Level = test.Settings.StimulusLevel,
                    Signal = band.Signal,
                    Noise = band.Noise,
                    Reliability = band.SNR,
                    Pass = test.IsBandPassed(side, i).ToString()
                };
                entries.Add(entry.ToString);
            }

            ITestSummaryClass log = new TestSummaryClass
            {
                Suite = configuration?.SuiteName,
                SuiteVersion = configuration?.BuildVersion?.ToString(),
                Module = "TEOAE",
                TestType = test.Settings.Testtype.ToString(),
                ProtocolName = protocolName,
                Hardware = hardware?.ProductName,
                HardwareSerial = hardware?.Serial.ToString(CultureInfo.InvariantCulture),
                Duration = ((int)(DateTime.Now - startTime).TotalSeconds).ToString(CultureInfo.InvariantCulture),
                Database = SuiteControl?.Database?.DatabaseType.ToString(),
                HardwareConnection = hardware?.ConnectionType.ToString(),
                Action = action.ToString(),
                Pass = test.GetScreenerResult(side).ToString(),
                OAEEntries = entries
            };
            dispatcher(log);
        }

        /// <summary>
        /// Makes the instrument measurements that read the stored TE tests of a session of the
        /// instrument into the current session; the ear comes with CurrentSide.
        /// </summary>
        public void PrepareSyncData(SyncSession session, IPatient patient)
        {
            isSyncData = true;
            if (session == null || hardware == null || session.TestData == null)
            {
                return;
            }

            syncSide = session.Side == Side.Left ? EarSide.Left : EarSide.Right;
            foreach (ITestData testData in session.TestData)
            {
                var syncMeasurement = hardware.CreateMeasurement<ITEOAEMeasurement>();
                if (syncMeasurement == null)
                {
                    continue;
                }

                int testIndex = Math.Max(0, testData.TestId - 1);
                syncMeasurement.onTEOAESync += (ear, settings, bulkData, endData, bands) => StoreSyncData(testIndex, ear, settings, bulkData, endData, bands);
                syncMeasurements.Add(syncMeasurement);
                testData.SetHardwareMeasurements(syncMeasurement);
            }
        }

        /// <summary>
        /// Sets the ear the instrument's stored tests are read into.
        /// </summary>
        public void PrepareSyncDataChangeSide(EarSide side)
        {
            syncSide = side;
        }

        public EarSide ConvertSuiteEarSideToTEEarSide(Side side)
        {
            return side == Side.Left ? EarSide.Left : EarSide.Right;
        }

        /// <summary>
        /// Writes the tests of the named protocol into a protocol of the instrument, each as a TE
        /// measurement set up with the test's settings and bands.
        /// </summary>
        public void GetProtocolSetup(string protocolName, IProtocol protocol)
        {
            ProtocolSettings settings = SettingHolderObj.ProtocolList.FirstOrDefault(item => item.Name == protocolName);
            if (settings == null || protocol == null || hardware == null)
            {
                return;
            }

            for (int i = 0; i < settings.Tests.Count; i++)
            {
                var setupMeasurement = hardware.CreateMeasurement<ITEOAEMeasurement>();
                if (setupMeasurement == null)
                {
                    continue;
                }

                ConfigureMeasurement(setupMeasurement, settings.Tests[i], i);
                protocol.AddTest(i + 1).SetHardwareMeasurements(setupMeasurement);
            }
        }

        /// <summary>
        /// Stops any test, saves the settings and lets go of the instrument.
        /// </summary>
        public void Close()
        {
            DeActivate();
            SettingHolderObj.SaveSettings();
        }

        private TETest RunningTest
        {
            get
            {
                TeSession session = DataManagerObj.CurrentSession;
                return session != null && runningTestIndex >= 0 && runningTestIndex < session.Tests.Count ? session.Tests[runningTestIndex] : null;
            }
        }

        private static Ear ToEar(EarSide side)
        {
            return side == EarSide.Left ? Ear.Left : Ear.Right;
        }

        /// <summary>
        /// Sets a measurement up with a test's settings and bands (band numbers counting from 1).
        /// The linear click is the instrument's linear click; the other stimuli run as its
        /// non-linear click train. No time limit is sent as 0.
        /// </summary>
        private static void ConfigureMeasurement(ITEOAEMeasurement target, TestSettings settings, int testIndex)
        {
            target.TestIndex = testIndex;
            target.StimulusType = settings.Stimulustype == TEStimulusType.Linear ? ZALNERO.Common.GeneralHardware.TEOAE.StimulusType.Click : ZALNERO.Common.GeneralHardware.TEOAE.StimulusType.NonLinearClick;
            target.StimulusLevel = settings.StimulusLevel;
            target.StimulusTolerance = settings.StimulusTolerance;
            target.MaxNoiseLevel = settings.MaxNoiseLevel;
            target.DurationAsSeconds = settings.DurationAsSeconds;
            target.TestDuration = settings.TestDuration == TEConstants.OFF ? 0 : settings.TestDuration;
            target.MinSweepCount = settings.MinSweepCount;
            target.MinTotalOAE = settings.MinTotalOAE;
            target.MinOAE = settings.MinOAE;
            target.WaveReproducability = settings.WaveReproducability;
            target.WaveReproducabilityStart = settings.WaveReproducabilityStart;
            target.WaveReproducabilityEnd = settings.WaveReproducabilityEnd;
            target.RecordingWindowsStart = settings.RecordingWindowStart;
            target.RecordingWindowsEnd = settings.RecordingWindowEnd;
            target.HiPassFilter = settings.HiPassCutOff;
            target.PassReferEnabled = settings.PassReferEnable;
            target.StopCriteriaEnabled = settings.EnableStopCriteria;
            target.NoOfBandsToPass = settings.MinNumberBandsToPass;
            target.AmbPressure = settings.MeasureAtAmbPressure;
            target.Pressure = 0;
            target.ShowSNROnBar = settings.ShowSnrLabels;
            target.ClearCriteria();
            for (int i = 0; i < settings.TestLineData.Count; i++)
            {
                TestLineSetting line = settings.TestLineData[i];
                target.AddbandCriteria(new TEBandSettings
                {
                    bandNumber = i + 1,
                    startFreq = line.StartFrequency,
                    stopFreq = line.EndFrequency,
                    exactStartFreq = line.ExactStartFrequency,
                    exactStopFreq = line.ExactEndFrequency,
                    centerFreq = line.CenterFrequency,
                    mandatory = line.Mandatory,
                    SNR = line.MinSNR
                });
            }
        }

        private void ReleaseMeasurement()
        {
            ITEOAEMeasurement released;
            lock (lockObject)
            {
                if (shoulderBoxButton != null)
                {
                    shoulderBoxButton.ShoulderBoxButtonPushed -= ShoulderBoxButton_ShoulderBoxButtonPushed;
                    shoulderBoxButton = null;
                }

                released = measurement;
                measurement = null;
                TestStatus = TestStatus.Ended;
                if (released == null)
                {
                    return;
                }

                released.onTEDataReady -= Measurement_onTEDataReady;
                released.onTEBulkData -= Measurement_onTEBulkData;
                released.onTEBandData -= Measurement_onTEBandData;
                released.onTEEndTest -= Measurement_onTEEndTest;
                released.onTEProbeStatus -= Measurement_onTEProbeStatus;
                released.EndMeasurement -= Measurement_EndMeasurement;
            }

            if (released.Running)
            {
                released.Stop();
            }

            released.DeActivate();
        }

        /// <summary>
        /// Runs the current protocol in the current session and shows its first test.
        /// </summary>
        private void ApplyProtocol(ProtocolSettings protocol)
        {
            if (DataManagerObj.CurrentSession != null && protocol != null)
            {
                DataManagerObj.CurrentSession.SetProtocolSettings(protocol);
            }

            OnProtocolLoaded?.Invoke();
            CurrentTestIndex = protocol != null && protocol.Tests.Count > 0 ? 0 : -1;
        }

        private void LoadNormData()
        {
            string folder = Path.Combine(TEConstants.ModuleDataPath, "NormData");
            if (!Directory.Exists(folder))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(folder, "*.xml"))
            {
                TENormDataCollection collection = TENormDataCollection.Load(file);
                if (collection != null && NormDataCollections.All(item => item.Guid != collection.Guid))
                {
                    NormDataCollections.Add(collection);
                }
            }
        }

        private void Measurement_onTEDataReady(RunningData runningData)
        {
            RunningData copy;
            lock (lockObject)
            {
                TETest test = RunningTest;
                if (test == null || TestStatus == TestStatus.Ended)
                {
                    return;
                }

                test.SetRunningData(runningEar, runningData);
                copy = TEEarResult.CopyRunningData(runningData);
            }

            OnRunningData?.Invoke(copy);
        }

        private void Measurement_onTEBulkData(BulkData bulkData)
        {
            TEProbeData probeData;
            int index;
            lock (lockObject)
            {
                TETest test = RunningTest;
                if (test == null)
                {
                    return;
                }

                test.SetBulkData(runningEar, bulkData);
                TEEarResult ear = test.GetEar(runningEar);
                probeData = new TEProbeData
                {
                    spikeFrequency = new List<XYPoint>(ear.ProbeData),
                    spikeTime = new List<XYPoint>(ear.SpikeData)
                };
                index = runningTestIndex;
            }

            OnProbeData?.Invoke(probeData);
            OnBulkData?.Invoke(index);
        }

        private void Measurement_onTEBandData(BandData bandData)
        {
            int index;
            lock (lockObject)
            {
                TETest test = RunningTest;
                if (test == null || bandData == null)
                {
                    return;
                }

                test.SetBandData(runningEar, bandData);
                index = runningTestIndex;
            }

            OnBulkData?.Invoke(index);
        }

        private void Measurement_onTEEndTest(EndTestData endTestData)
        {
            TETest test;
            bool wasRunning;
            lock (lockObject)
            {
                test = RunningTest;
                if (test == null)
                {
                    return;
                }

                wasRunning = TestStatus != TestStatus.Ended;
                test.SetEndData(runningEar, endTestData);
                TestStatus = TestStatus.Ended;
            }

            if (!wasRunning)
            {
                OnBulkData?.Invoke(runningTestIndex);
                return;
            }

            OnEndTest?.Invoke(endTestData);
            DoAnalyticLog(LogAction.EndOfTest, test, SettingHolderObj.CurrentProtocol?.Name, runningEar);
        }

        private void Measurement_onTEProbeStatus(ProbeStatus probeStatus)
        {
            OnProbeStatus?.Invoke(probeStatus);
        }

        /// <summary>
        /// The instrument ended the measurement without an end result (an error): the test ends
        /// with what it measured.
        /// </summary>
        private void Measurement_EndMeasurement(int errorCode)
        {
            EndRunningTest(false);
        }

        /// <summary>
        /// Ends the running test with what it measured so far (the instrument's end result, when it
        /// comes, replaces it); a test stopped by hand stops the instrument's measurement too,
        /// outside the lock, since stopping waits for the measurement's thread.
        /// </summary>
        private void EndRunningTest(bool byHand)
        {
            TETest test;
            EndTestData endData = new EndTestData();
            EarSide ear;
            lock (lockObject)
            {
                if (TestStatus == TestStatus.Ended)
                {
                    return;
                }

                TestStatus = TestStatus.Ended;
                test = RunningTest;
                ear = runningEar;
                if (test != null)
                {
                    test.ManualStop = byHand;
                    TEEarResult result = test.GetEar(ear);
                    endData.time = (short)result.RunningData.time;
                    endData.acceptedSweeps = result.RunningData.accepted;
                    endData.rejectedSweeps = result.RunningData.rejected;
                    endData.reproducability = result.RunningData.waverepro;
                    endData.totalOAEResponse = result.RunningData.totalOAEResponse;
                    endData.stimAvgLevel = (int)Math.Round(result.RunningData.stimLevel);
                    endData.stimFFTCorr = (short)result.ProbeCheckCorrelation;
                    test.SetEndData(ear, endData);
                }
            }

            if (byHand && measurement != null && measurement.Running)
            {
                measurement.Stop();
            }

            OnEndTest?.Invoke(endData);
            if (test != null)
            {
                DoAnalyticLog(byHand ? LogAction.TestStopped : LogAction.EndOfTest, test, SettingHolderObj.CurrentProtocol?.Name, ear);
            }
        }

        private void ShoulderBoxButton_ShoulderBoxButtonPushed(int buttonArg)
        {
            OnShoulderBoxButtonPush?.Invoke(buttonArg);
        }

        /// <summary>
        /// Stores a test read from the instrument in the current session: in its test at the
        /// index, or in a new test made from the settings it ran with.
        /// </summary>
        private void StoreSyncData(int testIndex, Ear ear, SettingData settings, BulkData bulkData, EndTestData endData, List<BandData> bands)
        {
            TeSession session = DataManagerObj.CurrentSession;
            if (session == null)
            {
                return;
            }

            EarSide side = ear == Ear.Left ? EarSide.Left : ear == Ear.Right ? EarSide.Right : syncSide;
            while (session.Tests.Count <= testIndex)
            {
                session.Tests.Add(new TETest(ToTestSettings(settings, bands, session.Tests.Count)));
            }

            TETest test = session.Tests[testIndex];
            test.SetBulkData(side, bulkData);
            if (bands != null)
            {
                foreach (BandData band in bands)
                {
                    test.SetBandData(side, band);
                }
            }

            test.SetEndData(side, endData);
            OnBulkData?.Invoke(testIndex);
        }

        /// <summary>
        /// The settings a stored test of the instrument ran with, as far as the instrument keeps
        /// them, with a band per band result.
        /// </summary>
        private static TestSettings ToTestSettings(SettingData settings, List<BandData> bands, int index)
        {
            var testSettings = new TestSettings(true) { Name = "TEOAE " + (index + 1).ToString(CultureInfo.InvariantCulture) };
            foreach (BandData band in (bands ?? new List<BandData>()).OrderBy(item => item.band))
            {
                testSettings.TestLineData.Add(new TestLineSetting
                {
                    StartFrequency = band.start,
                    EndFrequency = band.end,
                    ExactStartFrequency = band.start,
                    ExactEndFrequency = band.end
                });
            }

            if (settings == null)
            {
                return testSettings;
            }

            testSettings.StimulusLevel = settings.clickLevelCH1 / 10;
            testSettings.RecordingWindowStart = settings.recWinStart;
            testSettings.RecordingWindowEnd = settings.recWinEnd;
            testSettings.WaveReproducabilityStart = settings.reproWinStart;
            testSettings.WaveReproducabilityEnd = settings.reproWinEnd;
            testSettings.MinNumberBandsToPass = settings.requiredPassBands;
            testSettings.PassReferEnable = settings.requiredPassBands > 0;
            testSettings.MaxNoiseLevel = settings.rMSNoiseLimit / 10;
            testSettings.HiPassCutOff = settings.hPFCutOffFreq;
            testSettings.TestDuration = settings.maxTestTime;
            return testSettings;
        }
    }
}
