/*
 * Adapts the suite's module, sync and screen interfaces to the shared test manager and draws what
 * that manager reports. Most suite calls delegate to the test manager; its events redraw the four
 * response curves, the EEG graph, the banner and the two result labels. Those events and some
 * suite calls may arrive off the UI thread, so each handler re-posts itself with BeginInvoke and
 * returns, and the real work runs later on the UI thread. Two flags carry state between calls:
 * protocolStarted links StartProtocol to the ProtocolEnded event raised at the end of the test,
 * and loadingProtocols mutes the combo box while ReloadProtocols refills it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.ABRIS.SettingsUI;
using ZALNERO.ABRIS.TestUI;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteUi;
using Resources = ZALNERO.ABRIS.ABRISCommon.Properties.Resources;

namespace ZALNERO.ABRIS.MainUI
{
    /// <summary>
    /// The ABRIS module as the suite runs it: its logic (tests, sessions, protocols) and its screen,
    /// with the banner, the response detection graph, the EEG graph, the results per ear and the
    /// buttons for protocol, ear, transducer, setup, save and start.
    /// </summary>
    public class ABRISMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, IModuleSync, IModuleUi
    {
        /// <summary>
        /// Kept for the save prompt and for the messages shown through SuiteMessage, which both
        /// take the configuration.
        /// </summary>
        private readonly IConfiguration configuration;
        /// <summary>
        /// All test, session, settings and licence state lives in this object; the control holds no
        /// session of its own and only reflects it.
        /// </summary>
        private readonly TestManager testManager;
        /// <summary>
        /// Null until Initialize runs; SaveToDatabase and DisconnectFromDB dereference it without a
        /// check, while Activate uses null-conditional access.
        /// </summary>
        private ISuiteLogic suiteControl;
        /// <summary>
        /// Stays null when the suite offers no IEarSettings, so every use is guarded.
        /// </summary>
        private IEarSettings earSettings;
        private bool applyRegionCode;
        /// <summary>
        /// Set only by StartProtocol and cleared by the end-of-test handler, so ProtocolEnded is
        /// raised for tests the suite started and not for tests started with the Start button.
        /// </summary>
        private bool protocolStarted;
        /// <summary>
        /// True while ReloadProtocols refills the combo box; setting SelectedIndex there raises
        /// SelectedIndexChanged, and this flag stops that from applying the protocol again.
        /// </summary>
        private bool loadingProtocols;

        private ABRISBanner banner;
        private ZALNERO.Common.UI.Panel panelButtons;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel;
        private ZALNERO.Common.UI.Panel panelResults;
        /// <summary>
        /// Four curves share this chart: solid for Hi data and dashed for Lo data, red for the
        /// right ear and blue for the left.
        /// </summary>
        private Chart chartResponse;
        private LineCurve curveRightHi;
        private LineCurve curveRightLo;
        private LineCurve curveLeftHi;
        private LineCurve curveLeftLo;
        /// <summary>
        /// Live EEG trace beside the results, coloured by the noise state of the last samples.
        /// </summary>
        private SimpleGraph simpleGraphEeg;
        private ZALNERO.Common.UI.Label labelRightResult;
        private ZALNERO.Common.UI.Label labelLeftResult;
        private ZALNERO.Common.UI.ComboBox comboBoxProtocols;
        private ZALNERO.Common.UI.Button buttonEar;
        private ZALNERO.Common.UI.Button buttonTransducer;
        private ZALNERO.Common.UI.Button buttonSetup;
        private ZALNERO.Common.UI.Button buttonSave;
        private ZALNERO.Common.UI.Button buttonStart;

        /// <summary>
        /// Sets the module's data path and suite name, then builds the screen on the shared test
        /// manager.
        /// </summary>
        public ABRISMainUI(IConfiguration configuration, ITestActionLogger logger)
        {
            this.configuration = configuration;
            // A null settings path is treated as empty, and an empty path is left without a
            // separator.
            string settingsPath = configuration.SettingsPath ?? "";
            // Ensures the path ends in one separator so file names can be appended directly; on
            // Windows "C:\Suite" becomes "C:\Suite\", while "C:\Suite\" is left as it is.
            if (settingsPath.Length > 0 && !settingsPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                settingsPath += Path.DirectorySeparatorChar;
            }

            // These are static values, so they apply to every user of ABRISConstants in the
            // process, not just this control.
            ABRISConstants.SuiteDataPath = settingsPath;
            ABRISConstants.SuiteName = configuration.SuiteName;
            // The test manager comes from the static Instance call rather than being created here,
            // so other code that calls Instance sees the same state.
            testManager = TestManager.Instance();

            // The controls must exist before the handlers are hooked, because every handler writes
            // to the banner, curves or labels, and an event raised earlier would find those fields
            // null.
            InitializeComponent();

            testManager.OnStartTest += TestManager_OnStartTest;
            testManager.OnEndTest += TestManager_OnEndTest;
            testManager.OnReadyData += TestManager_OnReadyData;
            testManager.OnRawData += TestManager_OnRawData;
            testManager.OnClearGraphs += TestManager_OnClearGraphs;
            testManager.OnLoadSession += TestManager_OnLoadSession;
            testManager.OnEarChange += UpdateEarButton;

            // The suite's main control finds the module logic of a module's screen in its Tag.
            Tag = this;
        }

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        public event ProtocolEndedDelegate ProtocolEnded;

        #endregion

        #region IModuleLogic

        public ModuleId ModuleId => ModuleId.ABRIS;

        public string ModuleName => Resources.String_ABRIS;

        /// <summary>
        /// The version of the assembly holding this code, read through reflection each time it is
        /// asked for.
        /// </summary>
        public Version ModuleVersion => Assembly.GetExecutingAssembly().GetName().Version;

        public IModuleSync ModuleSync => this;

        public bool ApplyRegionCode
        {
            // Only stored; ABRIS protocols hold nothing that depends on the region.
            set { applyRegionCode = value; }
        }

        /// <summary>
        /// ABRIS protocols hold nothing that depends on the region.
        /// </summary>
        public void SetRegionCode(RegionCode regionCode)
        {
        }

        public IGeneralHardware Hardware
        {
            get { return testManager.Hardware; }
            set
            {
                testManager.Hardware = value;
                // Refreshed because whether Start is enabled depends on Hardware being non-null.
                UpdateControls();
            }
        }

        /// <summary>
        /// The licence is read again, and the controls follow it.
        /// </summary>
        public void LicenseUpdated(IGeneralHardware hardware)
        {
            testManager.LicenseHolderObj.ReadLicense(hardware);
            UpdateControls();
        }

        public void Initialize(ISuiteLogic suiteLogic)
        {
            suiteControl = suiteLogic;
            testManager.SuiteControl = suiteLogic;
            earSettings = suiteLogic.GetInterface<IEarSettings>();
            if (earSettings != null)
            {
                earSettings.CurrentEarSideChanged += EarSettings_CurrentEarSideChanged;
                // Called once with the suite's current ear so the test manager starts on it; the
                // handler ignores anything other than Left or Right, and ignores any ear while a
                // test runs.
                EarSettings_CurrentEarSideChanged(earSettings.CurrentEarSide);
            }
        }

        public void Close()
        {
            testManager.Close();
        }

        /// <summary>
        /// Boots the instrument for ABRIS and shows the protocols and settings; a stored ABRIS
        /// session chosen in the suite is shown as it was saved.
        /// </summary>
        public void Activate()
        {
            // Calls from another thread are re-posted to the UI thread; the method then returns at
            // once and the activation runs later.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Activate));
                return;
            }

            // When there is no hardware, or it has no IBoot interface, no boot is done and
            // activation continues.
            Hardware?.GetInterface<IBoot>()?.Boot(MeasurementGroup.ABRIS);
            banner.ResetElectrodes();
            ReloadProtocols();
            var selected = suiteControl?.Database?.SelectedPatient?.SelectedSession;
            // A stored session is loaded only when it is an ABRIS session and is not already the
            // one shown; this is a reference comparison, so an unsaved current session, which has
            // no database session, never matches.
            if (selected != null && selected.ModuleId == ModuleId.ToGuid() && selected != testManager.CurrentSession.Session)
            {
                // The static loader turns the database session into an ABRIS session; a null
                // result leaves the current session as it is.
                var session = TestManager.LoadSession(selected);
                if (session != null)
                {
                    testManager.LoadSession(session);
                }
            }

            // Runs after the protocols and session are in place so the banner and time axis show
            // the selected protocol.
            UpdateSettings();
            UpdateControls();
        }

        public bool RequestDeactivate()
        {
            return CanBeDeactivated;
        }

        /// <summary>Not while a test runs.</summary>
        public bool CanBeDeactivated => !testManager.IsRunning;

        /// <summary>
        /// Saves the current session as a new session of the selected client and starts a new one.
        /// </summary>
        public void SaveToDatabase()
        {
            // With nothing unsaved, no prompt is shown and the session is kept.
            if (!HasUnsavedData)
            {
                return;
            }

            // The client is read before the prompt, and the save callback uses that client.
            var patient = suiteControl.Database.SelectedPatient;
            // The save runs inside the callback given to UiTools; the session is cleared only when
            // that call returns true.
            if (UiTools.SaveToDatabase(this, configuration, ModuleId, suiteControl.Database, () => SaveSession(patient, default(DateTime))))
            {
                ClearActualSession();
            }
        }

        /// <summary>
        /// Saves the current session as a session of the client, created at the date given (now
        /// for the default date).
        /// </summary>
        public void SaveToDatabase(IPatient patient, DateTime createDate)
        {
            // Unlike the parameterless overload, this one neither prompts nor clears the session
            // after saving.
            if (HasUnsavedData)
            {
                SaveSession(patient, createDate);
            }
        }

        public void ClearActualSession()
        {
            testManager.ClearCurrentSession();
            UpdateControls();
        }

        /// <summary>
        /// The current session has test data that is not saved.
        /// </summary>
        public bool HasUnsavedData => !testManager.IsHistoricMode && testManager.CurrentSession.HasData(EarSide.Both) && !testManager.CurrentSession.IsSaved;

        /// <summary>
        /// The database session of the session shown, once it is saved.
        /// </summary>
        public IList<ISession> Sessions
        {
            get
            {
                var session = testManager.CurrentSession.Session;
                // A new list is built on every read, empty while the session has no database
                // session.
                return session == null ? new List<ISession>() : new List<ISession> { session };
            }
        }

        /// <summary>
        /// Names of the visible protocols, in the order the settings holder returns them;
        /// StartProtocol looks them up by these names.
        /// </summary>
        public IList<string> ProtocolList => testManager.SettingHolderObj.GetVisibleProtocols().Select(protocol => protocol.Name).ToList();

        /// <summary>
        /// Runs the named protocol on the ear; ProtocolEnded tells when it ends.
        /// </summary>
        public void StartProtocol(EarSide side, string protocolName)
        {
            // The name must match exactly, case included; with duplicate names the first visible
            // protocol wins.
            var protocol = testManager.SettingHolderObj.GetVisibleProtocols().FirstOrDefault(item => item.Name == protocolName);
            if (protocol == null)
            {
                // An unknown name ends the request at once and synchronously, before any test
                // starts.
                ProtocolEnded?.Invoke(false);
                return;
            }

            // Called with false here, while the combo box passes true for the same call.
            testManager.SettingHolderObj.SetProtocolSettings(protocol, false);
            testManager.EarSide = side;
            // When StartTest fails, ProtocolEnded(false) is raised at once; when it succeeds, it
            // is raised by the end-of-test handler.
            protocolStarted = testManager.StartTest();
            if (!protocolStarted)
            {
                ProtocolEnded?.Invoke(false);
            }
        }

        /// <summary>
        /// ABRIS offers no optional interfaces.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            return null;
        }

        /// <summary>
        /// The database is let go (it changes): an unsaved screening is saved to the selected client
        /// and stays shown. ABRIS hooks nothing that starts a test outside its screen, so nothing
        /// is unhooked, and ConnectToDB has nothing to restore (the client is read from the suite's
        /// database when needed).
        /// </summary>
        public void DisconnectFromDB()
        {
            if (HasUnsavedData)
            {
                // The default date leaves the new session's creation date unchanged.
                SaveSession(suiteControl.Database.SelectedPatient, default(DateTime));
                UpdateControls();
            }
        }

        public void ConnectToDB()
        {
        }

        /// <summary>
        /// A new client starts with a new session.
        /// </summary>
        public void PatientChanged()
        {
            // Calls from another thread are re-posted to the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(PatientChanged));
                return;
            }

            // A running test keeps its session even when the client changes.
            if (!testManager.IsRunning)
            {
                ClearActualSession();
            }
        }

        #endregion

        #region IModuleSync

        /// <summary>
        /// The instrument's stored ABRIS records are read by its ABRIS parser, not played back
        /// through a measurement: an ABRIS session of the instrument gets no measurements.
        /// </summary>
        public void PrepareSyncData(ZALNERO.Common.GeneralHardware.DeviceSync.ISession session)
        {
            // Nothing is done for a null session or one of another module; the two module ids are
            // different enum types, so they are compared by their numeric values.
            if (session == null || (int)session.ModuleId != (int)ModuleId.ABRIS)
            {
                return;
            }

            foreach (var testData in session.TestData)
            {
                // Applied to every test record of the session.
                testData.SetHardwareMeasurements();
            }
        }

        /// <summary>
        /// No measurement is played back (see <see cref="PrepareSyncData"/>), so no ear changes.
        /// </summary>
        public ZALNERO.Common.GeneralHardware.DeviceSync.Side CurrentSide
        {
            // Any ear given is ignored.
            set { }
        }

        public void GetProtocolSetup(string protocolName, ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol protocol)
        {
            testManager.GetProtocolSetup(protocolName, protocol);
        }

        #endregion

        #region IModuleUi

        public object GetControl()
        {
            return this;
        }

        public bool IsShown { get; set; }

        #endregion

        private void SaveSession(IPatient patient, DateTime createDate)
        {
            // A fresh session object is created under the client for every save, so saving twice
            // creates two database sessions.
            var session = patient.GetInstance<ISession>();
            // CreateDate is set only for a real date; default(DateTime) means the value the new
            // session already has is kept.
            if (createDate != default(DateTime))
            {
                session.CreateDate = createDate;
            }

            // The test manager fills the database session before it is written, so the order of
            // these two calls matters.
            testManager.SaveCurrentSession(session);
            session.Save(true);
            // Tells listeners that the Sessions list now holds the saved session.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Sessions)));
        }

        #region Controls

        /// <summary>
        /// WinForms docks controls in reverse order of adding, so the Fill control is added first:
        /// the banner takes the top, the button panel the bottom, and the table the rest; in the
        /// results panel the right label ends up above the left one. The response curves are built
        /// after chartResponse exists because NewResponseCurve uses it. The buttons sit 108 apart
        /// (100 wide plus an 8 gap) starting at 216, just after the 200-wide combo box at x 8.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            banner = new ABRISBanner { Dock = DockStyle.Top, Height = 268 };
            chartResponse = new Chart { Dock = DockStyle.Fill, BackColor = Color.White };
            curveRightHi = NewResponseCurve(Colors.Red, LineStyle.Solid);
            curveRightLo = NewResponseCurve(Colors.Red, LineStyle.Dash);
            curveLeftHi = NewResponseCurve(Colors.Blue, LineStyle.Solid);
            curveLeftLo = NewResponseCurve(Colors.Blue, LineStyle.Dash);

            labelRightResult = new ZALNERO.Common.UI.Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter, Font = Fonts.Header2 };
            labelLeftResult = new ZALNERO.Common.UI.Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter, Font = Fonts.Header2 };
            simpleGraphEeg = new SimpleGraph { Dock = DockStyle.Fill };
            panelResults = new ZALNERO.Common.UI.Panel { Dock = DockStyle.Fill };
            panelResults.Controls.Add(simpleGraphEeg);
            panelResults.Controls.Add(labelLeftResult);
            panelResults.Controls.Add(labelRightResult);

            tableLayoutPanel = new ZALNERO.Common.UI.TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tableLayoutPanel.Controls.Add(chartResponse, 0, 0);
            tableLayoutPanel.Controls.Add(panelResults, 1, 0);

            comboBoxProtocols = new ZALNERO.Common.UI.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, Location = new Point(8, 10) };
            comboBoxProtocols.SelectedIndexChanged += ComboBoxProtocols_SelectedIndexChanged;
            buttonEar = NewButton(Resources.String_SelectEar, 216, ButtonEar_Click);
            buttonTransducer = NewButton(Resources.String_Transducer, 324, ButtonTransducer_Click);
            buttonSetup = NewButton(ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemProtocolSetup, 432, ButtonSetup_Click);
            buttonSave = NewButton(Resources.String_SaveSession, 540, ButtonSave_Click);
            buttonStart = NewButton(Resources.StringButtonStart, 648, ButtonStart_Click);
            panelButtons = new ZALNERO.Common.UI.Panel { Dock = DockStyle.Bottom, Height = 48 };
            panelButtons.Controls.AddRange(new System.Windows.Forms.Control[] { comboBoxProtocols, buttonEar, buttonTransducer, buttonSetup, buttonSave, buttonStart });

            Controls.Add(tableLayoutPanel);
            Controls.Add(panelButtons);
            Controls.Add(banner);
            Name = "ABRISMainUI";
            Size = new Size(1000, 700);
            ResumeLayout(false);
        }

        /// <summary>
        /// Each curve gets its own coordinate system: time from 0 to the default limit, which
        /// UpdateSettings later replaces with the protocol's timeout, and percent from 0 to 120,
        /// with a dashed grid line at the pass percentage.
        /// </summary>
        private LineCurve NewResponseCurve(Color color, LineStyle style)
        {
            var curve = chartResponse.NewCurve<LineCurve>();
            curve.CoordinateSystem = chartResponse.NewCoordinateSystem();
            curve.CoordinateSystem.XAxis.Min = 0;
            curve.CoordinateSystem.XAxis.Max = ABRISConstants.defaultTimeLimit;
            curve.CoordinateSystem.YAxis.Min = 0;
            curve.CoordinateSystem.YAxis.Max = 120;
            curve.CoordinateSystem.XAxis.SetUnits(Resources.Str_Sec);
            curve.CoordinateSystem.YAxis.SetUnits("%");
            curve.CoordinateSystem.YAxis.AddGridLines(LineStyle.Dash, new[] { ResultRules.PassPercent });
            curve.CoordinateSystem.YAxis.AddLabels(0, ResultRules.PassPercent, 4);
            curve.Color = color;
            curve.LineStyle = style;
            curve.LineWidth = 2;
            curve.TextMarkerVisible = false;
            chartResponse.AddCurve(curve);
            return curve;
        }

        private ZALNERO.Common.UI.Button NewButton(string text, int x, EventHandler click)
        {
            // Buttons are 30 high at y 8, which centres them in the 48-high button panel.
            var button = new ZALNERO.Common.UI.Button { Text = text, Location = new Point(x, 8), Size = new Size(100, 30) };
            button.Click += click;
            return button;
        }

        #endregion

        #region Control handlers

        private void ComboBoxProtocols_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while the list is being refilled and when the selection is not a protocol,
            // for example when nothing is selected.
            if (loadingProtocols || !(comboBoxProtocols.SelectedItem is IAbrisProtocolSettings protocol))
            {
                return;
            }

            // The chosen protocol is applied first; the banner, axis and buttons then follow it.
            testManager.SettingHolderObj.SetProtocolSettings(protocol, true);
            UpdateSettings();
            UpdateControls();
        }

        /// <summary>
        /// Right and left take turns; a protocol for simultaneous binaural testing tests both.
        /// </summary>
        private void ButtonEar_Click(object sender, EventArgs e)
        {
            // Anything other than Right, Both included, becomes Right; from Right it becomes Left.
            var side = testManager.EarSide == EarSide.Right ? EarSide.Left : EarSide.Right;
            if (earSettings != null)
            {
                // The suite's ear setting is told too when it is available; the test manager is
                // also set directly, so the change holds without it.
                earSettings.CurrentEarSide = side;
            }

            testManager.EarSide = side;
        }

        /// <summary>
        /// Lets the user pick the transducer for both ears: of the kinds the choice names, those
        /// the instrument's ABRIS records hold (headphones, TDH39, and inserts, EARABR).
        /// </summary>
        private void ButtonTransducer_Click(object sender, EventArgs e)
        {
            // The dialog is disposed when it closes, whether or not a transducer was picked.
            using (var choice = new TransducerChoice())
            {
                choice.Parent = FindForm();
                choice.ChoiceList = new List<TransducerType> { TransducerType.Headphones, TransducerType.EarBud };
                choice.onTransducerClick += transducer =>
                {
                    // A pick sets the same transducer for both ears and saves the general settings
                    // at once.
                    testManager.SettingHolderObj.GeneralSettings.SetTransducer(transducer, EarSide.Both);
                    testManager.SettingHolderObj.SaveSettings();
                };
                choice.ShowDialog(this);
            }

            // Refreshed after every close, even when nothing was picked.
            UpdateSettings();
            UpdateControls();
        }

        private void ButtonSetup_Click(object sender, EventArgs e)
        {
            // An empty string is passed when no protocol is selected.
            string guid = testManager.SettingHolderObj.ProtocolSettings?.GuidString ?? "";
            using (var dialog = new SettingsDialog(testManager, testManager.LicenseHolderObj, guid))
            {
                dialog.ShowDialog(this);
            }

            // The setup dialog may change the protocols, so the list is rebuilt before the
            // settings are shown again.
            ReloadProtocols();
            UpdateSettings();
            UpdateControls();
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            SaveToDatabase();
        }

        private void ButtonStart_Click(object sender, EventArgs e)
        {
            // While a test runs, the same button stops it.
            if (testManager.IsRunning)
            {
                testManager.StopTest();
                return;
            }

            var protocol = testManager.SettingHolderObj.ProtocolSettings;
            // The licence is checked only when a protocol is selected; the button is disabled
            // otherwise.
            if (protocol != null && !testManager.LicenseHolderObj.IsLicensed(protocol))
            {
                SuiteMessage.Show(this, configuration, ModuleId, Resources.String_MissingLicense, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A failed start shows a message and changes nothing else.
            if (!testManager.StartTest())
            {
                SuiteMessage.Show(this, configuration, ModuleId, Resources.String_SimulationMissing, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void EarSettings_CurrentEarSideChanged(EarSide newEarSide)
        {
            // Both and any other value are ignored, as are all changes while a test runs.
            if (!testManager.IsRunning && (newEarSide == EarSide.Left || newEarSide == EarSide.Right))
            {
                testManager.EarSide = newEarSide;
            }
        }

        #endregion

        #region Test manager handlers

        private void TestManager_OnStartTest()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(TestManager_OnStartTest));
                return;
            }

            // The electrodes start anew, and the banner shows the protocol that runs
            // (StartProtocol may have chosen another).
            banner.ResetElectrodes();
            // The combo box is refilled so it selects the protocol now in use.
            ReloadProtocols();
            UpdateSettings();
            banner.ResetNoiseGraph();
            UpdateResult(labelRightResult, EarSide.Right);
            UpdateResult(labelLeftResult, EarSide.Left);
            UpdateControls();
        }

        /// <summary>
        /// The side argument is used only for the re-post; both labels are updated whatever side
        /// ended.
        /// </summary>
        private void TestManager_OnEndTest(EarSide side)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<EarSide>(TestManager_OnEndTest), side);
                return;
            }

            UpdateResult(labelRightResult, EarSide.Right);
            UpdateResult(labelLeftResult, EarSide.Left);
            UpdateControls();
            // Raised so the suite can notice that the session now has unsaved data.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasUnsavedData)));
            if (protocolStarted)
            {
                protocolStarted = false;
                // ProtocolEnded(true) needs all four results, Hi and Lo for both ears, to be other
                // than UNFINISHED; one UNFINISHED result on either ear gives false.
                var results = new[] { testManager.CurrentSession.RightResult, testManager.CurrentSession.LeftResult };
                ProtocolEnded?.Invoke(results.All(result => result.Hi_or_both != TestResult.UNFINISHED && result.Lo != TestResult.UNFINISHED));
            }
        }

        private void TestManager_OnReadyData(ReadyData data)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<ReadyData>(TestManager_OnReadyData), data);
                return;
            }

            // The side is compared as a number; any value other than Left is drawn as the right
            // ear.
            bool left = data.side == (int)EarSide.Left;
            var curve = left ? (data.isLow ? curveLeftLo : curveLeftHi) : (data.isLow ? curveRightLo : curveRightHi);
            curve.DataList.Add(new XYPoint(data.time, data.value));
            chartResponse.UpdateUi();
            var label = left ? labelLeftResult : labelRightResult;
            // The live label shows the rounded detection value; Math.Round rounds halves to even,
            // so 87.5 shows as 88 and 86.5 as 86.
            label.Text = EarName(left ? EarSide.Left : EarSide.Right) + ": " + Math.Round(data.value) + " %";
        }

        private void TestManager_OnRawData(EarSide side, double[] raw, int peak, NoiseState state)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<EarSide, double[], int, NoiseState>(TestManager_OnRawData), side, raw, peak, state);
                return;
            }

            // The banner gets every block, whatever its length.
            banner.SetNoise(side, peak);
            banner.SetNewEEGVal(side, raw, state);
            // The graph spans -50 to 50 µV.
            if (raw.Length >= 100)
            {
                simpleGraphEeg.GraphColor = state == NoiseState.OK ? Color.Green : Color.Red;
                // Samples are divided by RawPerMicrovolt so the graph plots microvolts.
                simpleGraphEeg.SetNewEEGVal(raw.Select(sample => sample / TestManager.RawPerMicrovolt).ToArray());
            }
        }

        private void TestManager_OnClearGraphs()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(TestManager_OnClearGraphs));
                return;
            }

            // What the session keeps (the other ear's curves when one ear starts anew) stays shown.
            var session = testManager.CurrentSession;
            // Curves are refilled from the session's data rather than emptied.
            Fill(curveRightHi, session.DataRightHi);
            Fill(curveRightLo, session.DataRightLo);
            Fill(curveLeftHi, session.DataLeftHi);
            Fill(curveLeftLo, session.DataLeftLo);
            chartResponse.UpdateUi();
            UpdateResult(labelRightResult, EarSide.Right);
            UpdateResult(labelLeftResult, EarSide.Left);
        }

        /// <summary>
        /// Shows the curves and results of a stored session.
        /// </summary>
        private void TestManager_OnLoadSession(AbrisSession session)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<AbrisSession>(TestManager_OnLoadSession), session);
                return;
            }

            // Same redraw as after a clear, but using the session that was passed in rather than
            // the current one.
            Fill(curveRightHi, session.DataRightHi);
            Fill(curveRightLo, session.DataRightLo);
            Fill(curveLeftHi, session.DataLeftHi);
            Fill(curveLeftLo, session.DataLeftLo);
            chartResponse.UpdateUi();
            UpdateResult(labelRightResult, EarSide.Right);
            UpdateResult(labelLeftResult, EarSide.Left);
        }

        #endregion

        private static void Fill(LineCurve curve, IEnumerable<XYPoint> points)
        {
            // The curve is emptied first, so an empty sequence leaves it blank.
            curve.DataList.Clear();
            foreach (var point in points)
            {
                curve.DataList.Add(point);
            }
        }

        private static string EarName(EarSide side)
        {
            // Any value other than Left is named as the right ear.
            return side == EarSide.Left ? Resources.String_Left : Resources.String_Right;
        }

        /// <summary>
        /// The ear's result as its label shows it in the label colours: pass or refer; with
        /// pass/refer not enabled a response, or the highest detection for a refer; else
        /// incomplete. Nothing for an ear without data.
        /// </summary>
        private void UpdateResult(ZALNERO.Common.UI.Label label, EarSide side)
        {
            var session = testManager.CurrentSession;
            var result = side == EarSide.Left ? session.LeftResult : session.RightResult;
            // The protocol stored with the session wins; the selected protocol is used only when
            // the session has none.
            var protocol = session.GetProtocolSettings() ?? testManager.SettingHolderObj.ProtocolSettings;
            // With no data, an unused result, or a running test, no verdict is shown.
            if (!session.HasData(side) || result.Hi_or_both == TestResult.NOT_USED || testManager.IsRunning)
            {
                // An ear with data keeps its text, so the live percentage stays during a run; an
                // ear without data is blanked.
                label.Text = session.HasData(side) ? label.Text : "";
                label.BackColor = Color.Transparent;
                return;
            }

            var status = ResultRules.GetLabelStatus(result, protocol != null && protocol.EnablePassRefer);
            string text;
            switch (status)
            {
                case LabelStatus.PASS:
                    text = Resources.String_PASS;
                    break;
                case LabelStatus.CONDITIONAL_PASS:
                    text = Resources.String_Response;
                    break;
                case LabelStatus.REFER:
                    text = Resources.String_REFER;
                    break;
                default:
                    // A refer with pass/refer not enabled shows the highest detection reached.
                    bool referred = result.Hi_or_both == TestResult.REFER || result.Lo == TestResult.REFER;
                    var points = side == EarSide.Left ? session.DataLeftHi : session.DataRightHi;
                    // A refer shows the highest Hi value, for example points 40.2, 71.5 and 63
                    // give "72 %"; a refer without points, or any other result, shows incomplete.
                    text = referred && points.Count > 0 ? Math.Round(points.Max(point => point.Y)) + " %" : Resources.String_INCOMPLETE;
                    break;
            }

            label.Text = EarName(side) + ": " + text;
            // MESSAGE gets no colour; every other status takes the colour the rules give it.
            label.BackColor = status == LabelStatus.MESSAGE ? Color.Transparent : ResultRules.GetColor(status);
        }

        private void ReloadProtocols()
        {
            loadingProtocols = true;
            // Clearing leaves nothing selected, so if the current protocol is no longer visible
            // the box stays empty.
            comboBoxProtocols.Items.Clear();
            var current = testManager.SettingHolderObj.ProtocolSettings;
            foreach (var protocol in testManager.SettingHolderObj.GetVisibleProtocols())
            {
                int index = comboBoxProtocols.Items.Add(protocol);
                // Matched by GuidString, not by name; if two entries share a guid, the later one
                // stays selected.
                if (current != null && protocol.GuidString == current.GuidString)
                {
                    comboBoxProtocols.SelectedIndex = index;
                }
            }

            loadingProtocols = false;
        }

        private void UpdateEarButton()
        {
            // The test manager's ear-change event may arrive from another thread, so this method
            // re-posts itself.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(UpdateEarButton));
                return;
            }

            var protocol = testManager.SettingHolderObj.ProtocolSettings;
            // A simultaneous protocol shows both ears, since the button is disabled then;
            // otherwise it shows the test manager's ear.
            buttonEar.Text = protocol != null && protocol.TestSimultaniously
                ? Resources.String_Right + " + " + Resources.String_Left
                : EarName(testManager.EarSide);
        }

        /// <summary>
        /// Shows the protocol's stimulus and rejection level, the transducers and the montage in
        /// the banner, and the protocol's time limit on the response graph.
        /// </summary>
        private void UpdateSettings()
        {
            var protocol = testManager.SettingHolderObj.ProtocolSettings;
            // Nothing changes in historic mode or without a protocol, so a loaded session keeps
            // its own axis.
            if (protocol == null || testManager.IsHistoricMode)
            {
                return;
            }

            banner.UpdateSettings(protocol, testManager.SettingHolderObj.GeneralSettings);
            foreach (var curve in new[] { curveRightHi, curveRightLo, curveLeftHi, curveLeftLo })
            {
                // The time axis of every curve follows the protocol's timeout, and its labels are
                // rebuilt to match.
                curve.CoordinateSystem.XAxis.Max = protocol.TimeOutSeconds;
                curve.CoordinateSystem.XAxis.ClearLabels();
                curve.CoordinateSystem.XAxis.AddLabels(6);
            }

            chartResponse.UpdateUi();
        }

        /// <summary>
        /// Brings the ear button and the buttons' states in line with the protocol, the
        /// instrument and whether a test runs.
        /// </summary>
        private void UpdateControls()
        {
            // Calls from another thread, such as the Hardware setter, are re-posted to the UI
            // thread.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateControls));
                return;
            }

            bool running = testManager.IsRunning;
            var protocol = testManager.SettingHolderObj.ProtocolSettings;
            // The banner's buttons are enabled only while a test runs.
            banner.EnableButtons = running;
            UpdateEarButton();
            buttonStart.Text = running ? Resources.StringButtonStop : Resources.StringButtonStart;
            // Start needs hardware and a protocol; in historic mode it is enabled only while a
            // test runs, so it can still stop that test.
            buttonStart.Enabled = Hardware != null && protocol != null && (running || !testManager.IsHistoricMode);
            comboBoxProtocols.Enabled = !running;
            // The ear cannot be changed for a simultaneous protocol.
            buttonEar.Enabled = !running && protocol != null && !protocol.TestSimultaniously;
            buttonTransducer.Enabled = !running;
            buttonSetup.Enabled = !running;
            // Save is enabled only when there is unsaved data and no test is running.
            buttonSave.Enabled = !running && HasUnsavedData;
        }
    }
}
