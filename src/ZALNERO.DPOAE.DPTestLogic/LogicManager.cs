using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.ComponentModel;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.XmlTools;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon.Properties;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using IProtocol = ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// Class to manage measurement for all tests.
    /// </summary>
    public class LogicManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Old object uses to lock access to HardwareConnections object.
        /// This can be removed when there is only one thread in .Net assembly.
        /// </summary>
        private readonly object lockobject = new object();

        /// <summary>
        /// instance
        /// </summary>
        private static LogicManager instance;

        /// <summary>
        /// Object containing all settings of the Hardware Connection.
        /// </summary>
        private readonly HardwareConnection hardwareConnection;

        /// <summary>
        /// Hardwareinterface for reading status of shoulderbox (probe tip sealing,noise exceeded ect.), sampling frequency,
        /// and reading data from channel 2 when shoulderbox is present.
        /// </summary>
        private IProbeStatusMonitor probeStatusMonitor;

        /// <summary>
        /// Hardwareinterface for handling the button on the shoulderbox.
        /// </summary>
        private IShoulderBoxButton shoulderBoxButton;

        /// <summary>
        /// Hardware interface for setting test side on hardware
        /// </summary>
        private ISetTestEar setTestEarOnHardware;

        /// <summary>
        /// Gets or sets the current test side. Currently used only for UI interaction!!
        /// Ears must still be taken from the test objects
        /// </summary>
        private EarSide earSide;

        /// <summary>
        /// Setting to tell the measurement manager if data should be saved for simulation
        /// true: data just after tube fitting will be saved for later simulation
        /// false: there will not be saved data
        /// </summary>
        private bool saveDataForSimulation;

        /// <summary>
        /// Used to communicate with the hardware.
        /// Main interface defined in GeneralHardware.
        /// </summary>
        private IGeneralHardware hardware;

        /// <summary>
        /// Collection of protocol objects used by suite
        /// GUI
        /// </summary>
        private readonly ProtocolSettingsCollection protocolSettingsCollection;

        /// <summary>
        /// Flag to keep track of active state
        /// </summary>
        private bool isActiveModule;

        /// <summary>
        /// Manager to handle data
        /// </summary>
        private readonly DpSessionManager dpSessionManager;

        #region Events

        /// <summary>
        /// Event stating that a protocol has ended.
        /// </summary>
        public event ProtocolHandler ProtocolEnded;

        /// <summary>
        /// Event stating that the hardware has been disconnected.
        /// </summary>
        public event EventHandler HardwareDisconnected;

        /// <summary>
        /// Event invoked when the status of the probe has changed
        /// </summary>
        public event ProbeStatusChanged ProbeStatusChanged;

        /// <summary>
        /// Event invoked when the status of the shoulder box has changed
        /// </summary>
        public event ShoulderBoxChanged ShoulderBoxChanged;

        /// <summary>
        /// Event invoked when a shoulderbox button has been pushed
        /// </summary>
        public event ShoulderBoxButtonPushedDeletage ShoulderBoxButtonPushed;

        /// <summary>
        /// PropertyChanged event invoked by the class to notify that a property has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged event invoked by the class to notify that a property has been changed.
        /// </summary>
        /// <param name="e">PropertyChangedEventArgs param type</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
        #endregion

        #region Get/Set


        /// <summary>
        /// Return the peak pressure value
        /// </summary>
        public double PeakPressure
        {
            get
            {
                // NaN is checked with Equals because double.Equals treats NaN as equal to NaN,
                // while == with NaN is always false. A missing suite control, a missing pressure
                // interface or a NaN reading all give 0.0.
                var peak = 0.0;
                if (SuiteControl != null)
                {
                    var pressureData = SuiteControl.GetInterface<IPressureData>();
                    if (pressureData != null)
                    {
                        var lastPeakPressure = pressureData.MiddleEarPressure(EarSide);
                        if (!lastPeakPressure.Equals(Double.NaN))
                        {
                            peak = lastPeakPressure;
                        }
                    }
                    return peak;
                }
                return 0.0;
            }
        }

        /// <summary>
        /// Gets the at device specifications.
        /// </summary>
        /// <value> The hardware specificationss.</value>
        public IDPSpecs HardwareSpecifications
        {
            get
            {
                var dspecs = Hardware?.GetInterface<IDeviceSpecs>();
                return dspecs?.GetSpecifications<IDPSpecs>();
            }
        }

        /// <summary>
        /// Gets or sets the default ear.
        /// </summary>
        public EarSide DefaultEar { get; set; }

        /// <summary>
        /// Gets the license holder.
        /// </summary>
        public LicenseHolder GetLicense { get; }

        /// <summary>
        /// Gets the protocol which is in use. This is set by the SetActiveProtocol, see this function for more details .
        /// </summary>
        /// <value>
        /// The protocal in use. This may be null.
        /// </value>
        public ProtocolSettings CurrentProtocol
        {
            get
            {
                // The protocol is stored per ear, so changing EarSide changes what this returns.
                // It may be null for an ear without a protocol.
                return protocolSettingsCollection.GetProtocolSettings(earSide);
            }
            set
            {
                protocolSettingsCollection.SetProtocolSettings(value, earSide);
            }
        }

        /// <summary>
        /// Gets or sets the original protocol
        /// </summary>
        /// <value>
        /// The original protocol.
        /// </value>
        public ProtocolSettings OriginalProtocol { get; set; }

        /// <summary>
        /// The NormCategory if the protocol requires one
        /// </summary>
        public NormCategory SelectedNormCategory { get; set; }

        /// <summary>
        /// The NormDataPercentile if the protocol requires one
        /// </summary>
        public NormDataPercentile UpperPercentile { get; set; }

        /// <summary>
        /// The NormDataPercentile if the protocol requires one
        /// </summary>
        public NormDataPercentile LowerPercentile { get; set; }

        /// <summary>
        /// Used to tell the LibraBackend if the test has done something below or the test was simulated
        /// </summary>
        public bool MeasurePointsHaveBeenAdded { get; set; }

        /// <summary>
        /// Returns true if the measurement is simulated
        /// </summary>
        public bool IsSimulated
        {
            get
            {
                // This value is held in static defaults, so it is shared with everything that
                // reads DpSettingsDefaultValues.
                return DpSettingsDefaultValues.IsSimulated;
            }
            set
            {
                DpSettingsDefaultValues.IsSimulated = value;
            }
        }

        /// <summary>
        /// Store current view state
        /// </summary>
        public LibraViewState ViewState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [save data for simulation].
        /// </summary>
        /// <value><c>true</c> if [save data for simulation]; otherwise, <c>false</c>.</value>
        public Boolean SaveDataForSimulation
        {
            set
            {
                saveDataForSimulation = value;
                // The flag is always stored, so tests created later by LoadProtocolToTestManager
                // pick it up. Existing tests are updated unless there is no protocol for the
                // current ear while tests are loaded. Tests created by LoadProtocolForSpecificEar
                // are not given this value.
                if (CurrentProtocol == null && GetTestManager.Count > 0)
                {
                    return;
                }

                foreach (Test test in GetTestManager)
                {
                    test.SaveRawDataToFile = saveDataForSimulation;
                }
            }
        }

        /// <summary>
        /// Gets or sets the hardware.
        /// </summary>
        /// <value>The hardware.</value>
        public IGeneralHardware Hardware
        {
            private get
            {
                return hardware;
            }
            set
            {
                hardware = value;

                // The old monitor reference is dropped so that the next Activate or
                // InitProbeStatusMonitor fetches the monitor from the new hardware.
                probeStatusMonitor = null;
                setTestEarOnHardware = null;

                if (value == null)
                {
                    return;
                }
                // The shared connection gets the hardware before the licence, specs and ear setup
                // read from it.
                HardwareConnection.Instance().GeneralHardware = value;

                // Specs are copied into DpSettingsDefaultValues here. The probe-check step in
                // InvokeProbeDataReady depends on them.
                InitLicenseManager(value);
                InitDeviceSpecifications();
                InitSetTestEarOnHardware(value);

                // When the module is inactive, the interfaces are only wired on the next Activate
                // call.
                if (!isActiveModule)
                {
                    return;
                }

                Activate();


            }
        }

        /// <summary>
        /// Gets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        public ConnectionType ConnectionType
        {
            get
            {
                return Hardware?.ConnectionType ?? ConnectionType.Unknown;
            }
        }

        /// <summary>
        /// Gets or sets the suite control.
        /// </summary>
        /// <value>The suite control.</value>
        public ISuiteLogic SuiteControl { get; set; }

        /// <summary>
        /// Gets the measurement manager.
        /// </summary>
        /// <value>The measurement manager.</value>
        public TestManager GetTestManager { get; }

        /// <summary>
        /// Gets or sets the test ear.
        /// </summary>
        /// <value>The test ear.</value>
        public EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                // The field must be set before SetTestEarOnHardware, which reads EarSide to choose
                // the hardware side.
                earSide = value;
                SetTestEarOnHardware();
                if (GetTestManager != null)
                {
                    GetTestManager.EarSide = value;
                }
            }
        }

        #endregion

        #region Factory methods

        /// <summary>
        ///  Factory method for instantiation of singleton object.
        /// </summary>
        /// <returns>Returns the new (or already created) instance of singleton object LogicManager.</returns>
        public static LogicManager Instance(ProtocolSettingsCollection protocolSettingsCollection = null)
        {
            // The argument is used only on the first call. Later calls return the existing
            // instance and ignore it. The Lazy is created anew on each call, so the stored static
            // field is what keeps the instance single.
            return instance ?? (instance = LazyInstance(protocolSettingsCollection).Value);
        }

        /// <summary>
        /// This is null until Instance has been called once.
        /// </summary>
        public static LogicManager InitiatedInstance
        {
            get
            {
                return instance;
            }
        }

        private static Lazy<LogicManager> LazyInstance(ProtocolSettingsCollection protocolSettingsCollection)
        {
            return new Lazy<LogicManager>(() => new LogicManager(protocolSettingsCollection));
        }

        #endregion

        #region Constructor/Init/TearDown

        /// <summary>
        /// Constructor for LogicManager class.
        /// </summary>
        protected LogicManager(ProtocolSettingsCollection protocolSettingsCollection)
        {
            this.protocolSettingsCollection = protocolSettingsCollection;
            GetTestManager = TestManager.Instance();
            dpSessionManager = DpSessionManager.Instance(this);
            hardwareConnection = HardwareConnection.Instance();
            hardwareConnection.Disconnected += OnHardwareDisconnected;
            GetLicense = LicenseHolder.Instance();
            OriginalProtocol = null;
            MeasurePointsHaveBeenAdded = false;

            GetTestManager.AllTestDone += OnAllTestDone;
        }

        /// <summary>
        /// Called when [all test done].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        protected virtual void OnAllTestDone(object sender, EventArgs e)
        {
            ProtocolEnded?.Invoke(CurrentProtocol);
        }

        /// <summary>
        /// Method is called when the hardware is disconnected.
        /// </summary>
        protected virtual void OnHardwareDisconnected()
        {
            // Listeners are notified before the interfaces are detached.
            HardwareDisconnected?.Invoke(this, new EventArgs());
            ClearHardwareConnections();
        }
        #endregion Constructor/Init/TearDown

        #region Methods

        /// <summary>
        /// Receive an event with the status of the probe.
        /// </summary>
        /// <param name="probeStatus">The probe status message</param>
        private void ProbeStatusChangedHandler(ProbeStatus probeStatus)
        {
            ProbeStatusChanged?.Invoke(probeStatus);
            // Noise only stops a running, real measurement. Simulated runs keep going whatever the
            // probe reports, and the event is raised to listeners in every case.
            if (probeStatus == ProbeStatus.NoiseExceeded && GetTestManager.IsRunning && !IsSimulated)
            {
                Stop();
            }
        }

        /// <summary>
        /// Convert raw data to points and fit them to given settings.
        /// Sends the converted data to the test.
        /// </summary>
        /// <param name="fft1">An array containing data on fft1.</param>
        /// <param name="fft2">An array containing data on fft2.</param>
        protected virtual void InvokeProbeDataReady(double[] fft1, double[] fft2)
        {
            var fft1Line = new PCTestLine();
            var fft2Line = new PCTestLine();

            // Divide SamplingFrequency by FftLengthProbeCheck to get Hz on the x-axis
            var step = (double)DpSettingsDefaultValues.SamplingFrequency / DpSettingsDefaultValues.FftLengthProbeCheck;

            // Each FFT bin m maps to step * m Hz. For example, 48000 Hz sampling with a
            // probe-check FFT length of 1024 gives a step of 46.875 Hz, so bin 4 sits at 187.5 Hz.
            // A null array makes the lifted comparison false, so the loop is skipped and the line
            // stays empty.
            for (var m = 0; m < fft1?.Length; m++)
            {
                var x = step * m;
                fft1Line.MeasurementData.Add(new XYPoint(x, fft1[m]));
            }

            for (var m = 0; m < fft2?.Length; m++)
            {
                var x = step * m;
                fft2Line.MeasurementData.Add(new XYPoint(x, fft2[m]));
            }

            // Both lines are always added, even when one is empty, so the test receives channel 1
            // and channel 2 in a fixed order.
            TestData data = new ProbeCheckData();
            data.EarSide = earSide;

            data.Add(fft1Line);
            data.Add(fft2Line);

            // check If ProbeCheck must be saved
            if (GetTestManager.SaveNextProbeCheck)
            {
                // SaveNextProbeCheck is a one-shot request. It is cleared after one save, so only
                // the next probe check after the request is stored. Only channel 1 is copied, into
                // new points, for the raw record. This branch needs a current test, because it
                // reads CurrentTest.TestSettings without a null check.
                var probeCheckDataForRaw = new DPTestLine();
                // add only fft1 to tesline to save for raw data
                for (var i = 0; i < fft1Line.MeasurementData.Count; i++)
                {
                    probeCheckDataForRaw.MeasurementData.Add(new XYPoint(fft1Line.MeasurementData[i].X, fft1Line.MeasurementData[i].Y));
                }

                var probeCheckData = new DPTestData
                {
                    Settings = GetTestManager.CurrentTest.TestSettings,
                    TestType = TestType.ProbeCheck,
                    EarSide = EarSide
                };

                probeCheckData.Add(probeCheckDataForRaw);
                dpSessionManager.AddTestDataToSession(probeCheckData, true);
                GetTestManager.ProbeCheckSaved = true;
                GetTestManager.SaveNextProbeCheck = false;
            }

            // Send data to test
            GetTestManager.CurrentTest?.InvokeProbeDataReady(data);
        }


        /// <summary>
        /// Invokes the event for the shoulderbox button delegate.
        /// </summary>
        /// <param name="buttonArg">The button arg.</param>
        private void ShoulderBoxButtonPushedHandler(int buttonArg)
        {
            ShoulderBoxButtonPushed?.Invoke(buttonArg);
        }

        /// <summary>
        /// Converting suite EarSide type to IMP device used EarSide type
        /// </summary>
        /// <param name="eSide"> EarSide from the Suite sync achitecture</param>
        /// <returns> Convert  side for imp</returns>
        public EarSide ConvertSuiteEarSideToImpEarSide(Side eSide)
        {
            switch (eSide)
            {
                case Side.error:
                    return EarSide.None;
                case Side.right:
                    return EarSide.Right;
                case Side.left:
                    return EarSide.Left;
                case Side.both:
                    return EarSide.Both;
                default:
                    return EarSide.None;
            }
        }

        /// <summary>
        /// Prepare syncdata with an EarSide change
        /// </summary>
        /// <param name="suiteEarSide"></param>
        public void PrepareSyncDataChangeSide(Side suiteEarSide)
        {
            // This writes the field directly. Unlike the EarSide setter, it does not send the side
            // to the hardware, and the test manager is updated through PrepareSyncDataChangeSide
            // instead.
            earSide = ConvertSuiteEarSideToImpEarSide(suiteEarSide);
            GetTestManager.PrepareSyncDataChangeSide(earSide);
        }

        /// <summary>
        /// Initiates all tests.
        /// </summary>
        private void InitAllTests()
        {
            foreach (Test test in GetTestManager)
            {
                test.InitTest();
            }
        }

        /// <summary>
        /// Called when module is set as active to reactivate the interface.
        /// </summary>
        public void Activate()
        {
            // The flag is set before the hardware check, so that a later Hardware assignment calls
            // Activate again.
            isActiveModule = true;

            if (Hardware == null)
            {
                return;
            }

            if (probeStatusMonitor == null)
            {
                probeStatusMonitor = Hardware.GetInterface<IProbeStatusMonitor>();
                probeStatusMonitor.ShoulderBoxStatusEvent += ShoulderBoxStatusEventHandler;
                probeStatusMonitor.ProbeStatusEvent += ProbeStatusChangedHandler;
                probeStatusMonitor.ProbeDataReady += InvokeProbeDataReady;
                probeStatusMonitor.Type = ProbeStatusType.DP;
            }

            // This runs even when the block above has just wired the monitor, and it also starts
            // the monitor.
            InitProbeStatusMonitor();
            InitShoulderBoxButton();
            SetTestEarOnHardware();
        }

        /// <summary>
        /// Called when the module is set as inactive or the program ends.
        /// </summary>
        public void DeActivate()
        {
            // The measurement is stopped before its hardware interfaces are detached. The flag is
            // cleared last.
            Stop();
            ClearHardwareConnections();
            isActiveModule = false;

            // added while removing sleep in thread when answering (5.8.2017)
            Thread.Sleep(500);
        }

        /// <summary>
        /// Load a protocol and prepare for measurement.
        /// </summary>
        /// <param name="protocol">settings for this protocol eg. FrequencyRange, Level, NoisStimulusLevel etc.</param>
        public void LoadProtocolToTestManager(ProtocolSettings protocol)
        {
            // A null protocol only empties the test list. CurrentProtocol keeps its previous
            // value.
            if (protocol == null)
            {
                GetTestManager.Clear();
                return;
            }

            // The protocol is stored for the current ear before the tests are rebuilt from it.
            CurrentProtocol = protocol;
            GetTestManager.Clear();

            foreach (var testSettings in protocol.Tests)
            {
                // One test is created per settings entry, in protocol order. PrepareSyncData
                // relies on this order.
                Test test = TestManager.CreateTest(dpSessionManager, testSettings.CommonSettings.TestType);
                test.SetTestSettings(testSettings);
                test.SaveRawDataToFile = saveDataForSimulation;
                GetTestManager.Add(test);
            }
        }

        /// <summary>
        /// Used when loading a saved session and when we don't want to use the current protocol for ear.
        /// </summary>
        /// <param name="protocolSettingsCollection">The protocol settings collection.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="side">The side.</param>
        public void LoadProtocolForSpecificEar(ProtocolSettingsCollection protocolSettingsCollection, ProtocolSettings protocol, EarSide side)
        {
            if (protocol == null)
            {
                return;
            }

            // This uses the collection passed in, which shadows the field, and the given side
            // rather than the current ear.
            protocolSettingsCollection.SetProtocolSettings(protocol, side);
            GetTestManager.Clear();

            foreach (TestSettings testSettings in protocol.Tests)
            {
                Test test = TestManager.CreateTest(dpSessionManager, testSettings.CommonSettings.TestType);
                test.SetTestSettings(testSettings);
                GetTestManager.Add(test);
            }
        }

        public void InitDeviceSpecifications()
        {
            var spec = HardwareSpecifications;

            // Without specs, the earlier defaults stay in place.
            if (spec == null)
            {
                return;
            }

            DpSettingsDefaultValues.SamplingFrequency = spec.SamplingFrequency;
            DpSettingsDefaultValues.MinFrequency = spec.MinFrequency;
            DpSettingsDefaultValues.MaxFrequency = spec.MaxFrequency;
            DpSettingsDefaultValues.MinLevel = spec.MinLevel;
            DpSettingsDefaultValues.MaxLevel = spec.MaxLevel;
            DpSettingsDefaultValues.FftLength = spec.FFTlength;
            DpSettingsDefaultValues.FftLengthProbeCheck = spec.FFTlengthProbeCheck;
            DpSettingsDefaultValues.BinWidth = spec.BinWidth;
            DpSettingsDefaultValues.Maximals = spec.GetMaximals(1);
            DpSettingsDefaultValues.MaximalsCH2 = spec.GetMaximals(2);
            DpSettingsDefaultValues.MaximumMeasurementPoints = spec.MaximumMeasurementPoints;
        }

        /// <summary>
        /// Initiates the license manager.
        /// </summary>
        /// <param name="generalHardware">The general hardware.</param>
        private void InitLicenseManager(IGeneralHardware generalHardware)
        {
            LicenseHolder.Instance().InitLicenseManager(generalHardware);
        }

        /// <summary>
        /// Creates a list holding a new session for the selected patient.
        /// </summary>
        /// <returns>List with the new session</returns>
        public IList<SELDAVEX.Common.DatabaseInterface.ISession> GetISessionList()
        {
            var sessions = new List<SELDAVEX.Common.DatabaseInterface.ISession>();
            var session = SuiteControl.Database.SelectedPatient.GetInstance<SELDAVEX.Common.DatabaseInterface.ISession>();
            // The new session is tagged with the VnModule id before it is returned.
            session.ModuleId = ModuleId.VnModule.ToGuid();
            sessions.Add(session);
            return sessions;
        }

        /// <summary>
        /// Start a measurement for all tests.
        /// </summary>
        /// <returns>true if measurement is successfully started</returns>
        /// <exception cref="HardwareNotConnectedException"> Hardware is not connected</exception>
        public bool Start()
        {
            // Start throws when disconnected, while Stop and ResetLevelExceeded return silently.
            if (!hardwareConnection.Connected)
            {
                throw new HardwareNotConnectedException();
            }

            // Old records are cleared only for tests that will run automatically and already hold
            // data for their ear. This happens before the tests are initialised and started.
            ClearSelectedTestsForData();
            // The hardware is passed again on each call because the connection's hardware can
            // change between runs.
            GetTestManager.SetIGeneralHardware(hardwareConnection.GeneralHardware);
            InitAllTests();

            return GetTestManager.Start(dpSessionManager.SelectedSession, true);
        }

        /// <summary>
        /// Checks the levels.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        public Boolean CheckLevels(ProtocolSettings settings)
        {
            return GetTestManager.CheckLevels(settings);
        }

        /// <summary>
        /// Continue where the last measurement ended with current settings.
        /// </summary>
        /// <returns>true if measurement is successfully continued</returns>
        /// <exception cref="HardwareNotConnectedException">Exception thrown if hardware isn't connected</exception>
        public bool Continue()
        {
            if (!hardwareConnection.Connected)
            {
                throw new HardwareNotConnectedException();
            }

            GetTestManager.SetIGeneralHardware(hardwareConnection.GeneralHardware);
            // SingleTest is true only around the Run call. This requires a current test, because
            // CurrentTest is used without a null check.
            GetTestManager.SingleTest = true;
            GetTestManager.CurrentTest.InitTest();
            GetTestManager.CurrentTest.Run();
            GetTestManager.SingleTest = false;
            return true;
        }

        /// <summary>
        /// Clears the test records of tests with data for selected EarSide and autorun true.
        /// </summary>
        private void ClearSelectedTestsForData()
        {
            foreach (Test test in GetTestManager)
            {
                if (dpSessionManager.HasData(test.TestSettings.TestName, test.EarSide) && test.AutoRun)
                {
                    dpSessionManager.ClearTestRecord(test.TestSettings.TestName, test.EarSide);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance has data.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has data; otherwise, <c>false</c>.
        /// </returns>
        public bool HasData()
        {
            for (var i = 0; i < GetTestManager.Count; i++)
            {
                // Both ears are checked for every test, whatever ear each test is set to.
                if (dpSessionManager.HasData(GetTestManager[i].TestSettings.TestName, EarSide.Right))
                {
                    return true;
                }

                if (dpSessionManager.HasData(GetTestManager[i].TestSettings.TestName, EarSide.Left))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Progress to next measurement point.
        /// </summary>
        /// <returns>True if the next measurement point is available.</returns>
        public bool NextMeasurepoint()
        {
            if (!hardwareConnection.Connected)
            {
                throw new HardwareNotConnectedException();
            }

            GetTestManager.SetIGeneralHardware(hardwareConnection.GeneralHardware);
            GetTestManager.NextMeasurepoint();
            return true;
        }

        /// <summary>
        /// Method used to check if data exists for the selected tests.
        /// </summary>
        /// <returns>Returns true if data exists</returns>
        public bool CheckSelectedTestsForData()
        {
            for (var i = 0; i < GetTestManager.Count; i++)
            {
                // Unlike HasData, this checks only each test's own ear, and only tests with
                // AutoRun set.
                if (dpSessionManager.HasData(GetTestManager[i].TestSettings.TestName, GetTestManager[i].EarSide)
                    && GetTestManager[i].AutoRun)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stop a measurement.
        /// </summary>
        public void Stop()
        {
            if (!hardwareConnection.Connected)
            {
                return;
            }

            GetTestManager.Stop();
        }

        /// <summary>
        /// Resets a potential level exceeded status in DP-OAE tests.
        /// </summary>
        public void ResetLevelExceeded()
        {
            if (!hardwareConnection.Connected)
            {
                return;
            }

            GetTestManager.ResetLevelExceeded();
        }

        /// <summary>
        /// Set the rejectionlevel for DP-Checks.
        /// </summary>
        /// <param name="rejectionLevel">rejectionlevel in dBSPL 0-255</param>
        public void SetRejectionLevel(int rejectionLevel)
        {
            // The value is passed on without a range check.
            GetTestManager.SetRejectionLevel(rejectionLevel);
        }

        /// <summary>
        /// Set the rejectionlevel for DP-Checks off.
        /// </summary>
        /// <param name="rejectionLevelOff">true if rejectionlevel  is off</param>
        public void SetRejectionLevelOff(bool rejectionLevelOff)
        {
            GetTestManager.SetRejectionLevelOff(rejectionLevelOff);
        }

        /// <summary>
        /// Called when checkbox for autoRun has changed values.
        /// </summary>
        /// <param name="index">index fot changed checkbox</param>
        /// <param name="autoRunChecked">flag for value of changed checkbox</param>
        public void AutoRunCheckBoxChanged(int index, bool autoRunChecked)
        {
            // Valid indexes are 0 to Count - 1. Anything else throws.
            if (0 <= index && index < GetTestManager.Count)
            {
                GetTestManager[index].AutoRun = autoRunChecked;
            }
            else
            {
                throw new Exception("Test index out of range");
            }
        }

        /// <summary>
        /// Called when FT/IC needs protocol settings to put files into daq package
        /// </summary>
        public void GetProtocolSetup(ProtocolSettingsCollection protocolSettingsCollection, string protocolName, IProtocol protocol)
        {
            // The generic message is replaced by a protocol-specific one when any test lacks a
            // licence. It is reported once, after the setup XML is written.
            var msg = Resources.NoLicense;
            var hasLicense = true;

            // Without hardware or a target protocol, nothing is added and nothing is reported.
            if (HardwareConnection.Instance().GeneralHardware == null || protocol == null)
            {
                return;
            }

            var tmpProtocol = protocolSettingsCollection.GetNamedProtocolSettings(protocolName);
            if (tmpProtocol == null)
            {
                return;
            }

            foreach (var testSettings in tmpProtocol.Tests)
            {
                var test = TestManager.CreateTest(dpSessionManager, testSettings.CommonSettings.TestType);
                test.SetTestSettings(testSettings);
                test.Hardware = HardwareConnection.Instance().GeneralHardware;
                var eventTrig = test.InitHardwareMeasurements(false);
                // Each protocol test gets one setup entry, keyed by its TestType as an int.
                var testSetup = protocol.AddTest((int)testSettings.CommonSettings.TestType);

                // Probe checks and tests without measurements get an empty array.
                if (eventTrig == null || testSettings.CommonSettings.TestType == TestType.ProbeCheck)
                {
                    testSetup.SetHardwareMeasurements(Array.Empty<IMeasurement>());
                }
                else if (testSettings.CommonSettings.TestType != TestType.ProbeCheck)
                {
                    var measurements = new IMeasurement[eventTrig.Count];
                    for (var i = 0; i < eventTrig.Count; i++)
                    {
                        measurements[i] = eventTrig[i];
                    }
                    testSetup.SetHardwareMeasurements(measurements);
                }
                else
                {
                    testSetup.SetHardwareMeasurements(Array.Empty<IMeasurement>());
                }

                // A missing licence does not skip the test. Its setup is still added and only the
                // report changes.
                if (!LicenseHolder.Instance().HasLicense(testSettings.CommonSettings.TestType))
                {
                    hasLicense = false;
                }
            }

            if (!hasLicense)
            {
                msg = String.Format(Resources.NoLicenseToProtocol, protocolName);
            }

            // The stored protocol XML's inner content is copied under a new Protocol element in
            // the setup.
            var setupProtocol = XmlHelper.AddElement(protocol.Setup, "Protocol");
            var tmpXml = new XmlDocument();
            tmpXml.LoadXml(tmpProtocol.GetXml());
            var xmlElement = tmpXml.DocumentElement;

            if (xmlElement != null)
            {
                setupProtocol.InnerXml = xmlElement.InnerXml;
            }

            if (!hasLicense)
            {
                MessageHandler.Instance().Report(msg);
            }
        }

        public void PrepareSyncData(ZALNERO.Common.GeneralHardware.DeviceSync.ISession session)
        {
            if (HardwareConnection.Instance().GeneralHardware == null)
            {
                return;
            }

            // Session entries are paired with tests by position. A count mismatch returns without
            // touching the session, but a type mismatch at the same position throws. Tests must
            // therefore be in the same order as the session's test data.
            if (session.TestData.Count != GetTestManager.Count)
            {
                return;
            }

            var index = 0;
            foreach (Test test in GetTestManager)
            {
                if (session.TestData[index].TestId != (int)test.GetTestSettings().CommonSettings.TestType)
                {
                    throw new Exception("SyncData Error ");
                }

                test.Hardware = HardwareConnection.Instance().GeneralHardware;
                // The argument is true here and false in GetProtocolSetup. The hardware is
                // attached first because InitHardwareMeasurements runs on the test's hardware.
                var eventTrig = test.InitHardwareMeasurements(true);

                // An entry that expects no measurements, or a test that yields none, gets an empty
                // array rather than null.
                if (session.TestData[index].HardwareMeasurementsCount == 0 || eventTrig == null)
                {
                    session.TestData[index].SetHardwareMeasurements(Array.Empty<IMeasurement>());
                }
                else
                {
                    var measurements = new IMeasurement[eventTrig.Count];
                    for (var i = 0; i < eventTrig.Count; i++)
                    {
                        measurements[i] = eventTrig[i];
                    }
                    session.TestData[index].SetHardwareMeasurements(measurements);
                }

                index++;
            }
        }

        public void ClearHardwareConnections()
        {
            // Detaching is serialised on lockobject. The monitor is stopped before its handlers
            // are removed.
            lock (lockobject)
            {
                try
                {
                    if (probeStatusMonitor != null)
                    {
                        probeStatusMonitor.Stop();

                        probeStatusMonitor.ShoulderBoxStatusEvent -= ShoulderBoxStatusEventHandler;
                        probeStatusMonitor.ProbeStatusEvent -= ProbeStatusChangedHandler;
                        probeStatusMonitor.ProbeDataReady -= InvokeProbeDataReady;
                        probeStatusMonitor = null;
                    }

                    if (shoulderBoxButton != null)
                    {
                        shoulderBoxButton.ShoulderBoxButtonPushed -= ShoulderBoxButtonPushedHandler;
                        shoulderBoxButton = null;
                    }
                }

                catch (NullReferenceException)
                {
                }
            }
        }

        /// <summary>
        /// Method for setting ear when running tests on hardware
        /// </summary>
        public void SetTestEarOnHardware()
        {
            // Nothing is sent without the interface, general hardware and a live connection.
            if (setTestEarOnHardware == null || !hardwareConnection.HasGeneralHardware)
            {
                return;
            }

            if (!hardwareConnection.Connected)
            {
                return;
            }

            // Only Left and Right are sent. Both and None leave the hardware side unchanged.
            switch (EarSide)
            {
                case EarSide.Left:
                    setTestEarOnHardware.SetTestEarSide(Ear.OtosuiteLeft);
                    break;
                case EarSide.Right:
                    setTestEarOnHardware.SetTestEarSide(Ear.OtosuiteRight);
                    break;
            }
        }

        public void CreateNormDataForPrint()
        {
            const string whereIsNorm = "";

            IDPNormDataCollection normData = TestManager.Instance().GetNormData(whereIsNorm);

            var currentProgramData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Evrovex\Common\DPOAENormData\");

            // Check if directory exists.
            if (!Directory.Exists(currentProgramData))
            {
                Directory.CreateDirectory(currentProgramData);
            }

            // The old files are removed first, so no stale set remains when there is no norm data.
            // File.Delete does not throw when the file is missing.
            File.Delete(currentProgramData + @"CurrentPrintSet.xml");
            File.Delete(currentProgramData + @"NormDataSettings.xml");

            if (normData == null)
            {
                return;
            }

            normData.Save(currentProgramData + @"CurrentPrintSet.xml");

            if (!Directory.Exists(currentProgramData))
            {
                return;
            }

            var doc = XmlHelper.CreateDocument("NormDataSettings");
            // false.ToString gives "False", which is lowered to "false" in the file.
            XmlHelper.AddElement(doc.DocumentElement, "HasLicense", ((false).ToString(CultureInfo.InvariantCulture).ToLower()));
            // The enum values are written by name.
            XmlHelper.AddElement(doc.DocumentElement, "Lower", LowerPercentile.ToString());
            XmlHelper.AddElement(doc.DocumentElement, "Upper", UpperPercentile.ToString());
            XmlHelper.AddElement(doc.DocumentElement, "Category", SelectedNormCategory.ToString());
            doc.Save(currentProgramData + @"NormDataSettings.xml");
        }

        /// <summary>
        /// Initiates the set in ear on hardware object. IMD only.
        /// </summary>
        /// <param name="generalHardware">The IGeneralHardware.</param>
        private void InitSetTestEarOnHardware(IGeneralHardware generalHardware)
        {
            // This connection only applies to some modules.
            if (generalHardware == null || setTestEarOnHardware != null)
            {
                return;
            }

            setTestEarOnHardware = generalHardware.GetInterface<ISetTestEar>();
            if (setTestEarOnHardware == null)
            {
                throw new Exception("setTestEarOnHardware == null");
            }

            // While inactive, the side is sent later through Activate.
            if (!isActiveModule)
            {
                return;
            }

            switch (EarSide)
            {
                case EarSide.Right:
                    setTestEarOnHardware.SetTestEarSide(Ear.OtosuiteRight);
                    break;
                case EarSide.Left:
                    setTestEarOnHardware.SetTestEarSide(Ear.OtosuiteLeft);
                    break;
            }
        }

        /// <summary>
        /// Initiates the shoulder box button.
        /// </summary>
        public void InitShoulderBoxButton()
        {
            // The button is wired only for connected hardware with a real connection type. A
            // second call returns early once the button is wired.
            if (Hardware == null || !Hardware.Connected)
            {
                return;
            }

            if (Hardware.ConnectionType == ConnectionType.None)
            {
                return;
            }

            if (shoulderBoxButton != null)
            {
                return;
            }

            // Hardware without a button is accepted and simply leaves it unset.
            shoulderBoxButton = Hardware.GetInterface<IShoulderBoxButton>();
            if (shoulderBoxButton == null)
            {
                return;
            }

            shoulderBoxButton.ShoulderBoxButtonPushed += ShoulderBoxButtonPushedHandler;
        }

        /// <summary>
        /// Initiates the probe status monitor.
        /// </summary>
        public void InitProbeStatusMonitor()
        {
            if (Hardware == null)
            {
                return;
            }

            // The monitor wired in Activate is reused if present.
            probeStatusMonitor = probeStatusMonitor ?? Hardware?.GetInterface<IProbeStatusMonitor>();
            if (probeStatusMonitor == null)
            {
                return;
            }

            probeStatusMonitor.ShoulderBoxStatusEvent -= ShoulderBoxStatusEventHandler;
            probeStatusMonitor.ProbeStatusEvent -= ProbeStatusChangedHandler;
            probeStatusMonitor.ProbeDataReady -= InvokeProbeDataReady;
            probeStatusMonitor.ShoulderBoxStatusEvent += ShoulderBoxStatusEventHandler;
            probeStatusMonitor.ProbeStatusEvent += ProbeStatusChangedHandler;
            probeStatusMonitor.ProbeDataReady += InvokeProbeDataReady;
            probeStatusMonitor.Type = ProbeStatusType.DP;
            // Start runs after the handlers are attached, so events raised on start reach them.
            probeStatusMonitor.Start();
        }

        /// <summary>
        /// Receives shoulder box status events.
        /// </summary>
        /// <param name="shoulderBoxStatus">The shoulder box status.</param>
        private void ShoulderBoxStatusEventHandler(ShoulderBoxStatus shoulderBoxStatus)
        {
            ShoulderBoxChanged?.Invoke(shoulderBoxStatus);
        }

        #endregion Methods
    }
}
