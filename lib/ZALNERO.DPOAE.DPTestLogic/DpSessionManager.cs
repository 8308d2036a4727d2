using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// Keeps the DPOAE sessions of the selected client: entry 0 of the session list is the
    /// session being measured, the others are the client's saved sessions. The tests write their
    /// start times, point lines and results into the current session; the screen shows the
    /// selected one. Sessions are saved in the database with their settings as the protocol
    /// settings and each test's results as a test of the session (Test/Data/RecordedData/Measured
    /// naming the ear, the layout of the instrument's transferred sessions).
    /// </summary>
    public class DpSessionManager
    {
        private static DpSessionManager instance;

        /// <summary>
        /// The protocols the current session's records were last built from.
        /// </summary>
        private ProtocolSettingsCollection lastProtocols;

        private DpSessionManager(LogicManager logicManager)
        {
            LogicManager = logicManager;
            SessionList = new List<Session>();
        }

        /// <summary>
        /// Saving a session to the database failed.
        /// </summary>
        public event EventHandler SaveError;

        public static DpSessionManager Instance(LogicManager logicManager)
        {
            return instance ?? (instance = new DpSessionManager(logicManager));
        }

        public LogicManager LogicManager { get; }

        /// <summary>
        /// The current session first, then the client's saved sessions.
        /// </summary>
        public List<Session> SessionList { get; }

        /// <summary>
        /// The session on screen.
        /// </summary>
        public Session SelectedSession { get; private set; }

        /// <summary>
        /// The record of the test that ran last, whose time is updated while the screen is inactive.
        /// </summary>
        public TestRecord TempRecordForTesTime { get; private set; }

        /// <summary>
        /// The session being measured.
        /// </summary>
        private Session CurrentSession => SessionList.FirstOrDefault(session => session.IsCurrent) ?? SelectedSession;

        public void SetSelectedSession(Session session)
        {
            SelectedSession = session;
        }

        /// <summary>
        /// Whether the session on screen is the one being measured.
        /// </summary>
        public bool IsSelectedCurrent()
        {
            return SelectedSession != null && SelectedSession.IsCurrent;
        }

        /// <summary>
        /// The suite the sessions are measured with, as stored in them.
        /// </summary>
        public string GetCurrentSuiteInfo(IConfiguration configuration)
        {
            return configuration == null ? string.Empty : configuration.SuiteName + " " + configuration.BuildVersion;
        }

        /// <summary>
        /// The record of the test in the session on screen, or null.
        /// </summary>
        public TestRecord GetTestRecordByName(string testName)
        {
            return SelectedSession?.Test.FirstOrDefault(record => record.TestName == testName);
        }

        /// <summary>
        /// Builds empty records in the current session for the tests of the protocols the ears use:
        /// the right ear's protocol gives the tests, each ear its own settings. Results already in
        /// the session are dropped.
        /// </summary>
        public void CreateTestRecords(ProtocolSettingsCollection protocols)
        {
            lastProtocols = protocols;
            Session session = CurrentSession;
            if (session == null || protocols == null)
            {
                return;
            }

            ProtocolSettings right = protocols.GetProtocolSettings(EarSide.Right);
            ProtocolSettings left = protocols.GetProtocolSettings(EarSide.Left) ?? right;
            session.Test.Clear();
            if (right == null)
            {
                return;
            }

            foreach (TestSettings test in right.Tests)
            {
                TestSettings leftTest = left.Tests.FirstOrDefault(other => other.TestName == test.TestName) ?? test;
                session.Test.Add(new TestRecord(test.TestName, test.CommonSettings, leftTest.CommonSettings));
            }

            session.ProtocolName = right.Name;
            session.Settings[0].Settings = right.GeneralProtocolSettings.Clone();
            TempRecordForTesTime = null;
        }

        /// <summary>
        /// Empties the current session: no results, no report, not saved yet, created now.
        /// </summary>
        public void ClearSession()
        {
            Session session = CurrentSession;
            if (session == null)
            {
                return;
            }

            session.Test.Clear();
            session.Settings = new List<SessionSettings> { new SessionSettings() };
            session.Created = DateTime.Now;
            session.ISession = null;
            session.HardwareInfo = null;
            session.IsAutoSaved = false;
            TempRecordForTesTime = null;
        }

        /// <summary>
        /// Stores data a test sent in the current session: a probe check as the ear's probe data,
        /// point lines in place of earlier lines of the same point (kept in point order), with the
        /// settings and pressures they were measured with.
        /// </summary>
        public void AddTestDataToSession(DPTestData data, bool isProbeCheck)
        {
            TestRecord record = CurrentSession?.Test.FirstOrDefault(test => test.TestName == data.Settings?.TestName);
            RecordedData recorded = record?.GetData(data.EarSide);
            if (recorded == null)
            {
                return;
            }

            TempRecordForTesTime = record;
            if (isProbeCheck)
            {
                recorded.PrivateData.ProbeData.MeasurementData = data.DataSet.SelectMany(line => line.MeasurementData).ToList();
                return;
            }

            recorded.Settings = data.Settings.CommonSettings.Copy;
            recorded.Measured.TargetPressure = data.TargetPressure;
            recorded.Measured.PeakPressure = data.Pressure;
            foreach (DPTestLine line in data.DataSet.OfType<DPTestLine>())
            {
                recorded.Measured.TestLines.RemoveAll(existing => IsSamePoint(existing, line));
                recorded.Measured.TestLines.Add(line);
            }

            if (data.TestType == TestType.DpIo)
            {
                recorded.Measured.TestLines.Sort((a, b) => a.L1.CompareTo(b.L1));
            }
            else
            {
                recorded.Measured.TestLines.Sort((a, b) => a.F2.CompareTo(b.F2));
            }
        }

        /// <summary>
        /// Records when the test started in the ear.
        /// </summary>
        public void SetStartTime(string testName, EarSide side)
        {
            TestRecord record = CurrentSession?.Test.FirstOrDefault(test => test.TestName == testName);
            RecordedData recorded = record?.GetData(side);
            if (recorded == null)
            {
                return;
            }

            TempRecordForTesTime = record;
            recorded.Measured.StartTime = DateTime.Now;
        }

        /// <summary>
        /// Records how the test ended in the ear. When the test has the pass/refer rule and
        /// finished without the instrument's verdict (and was not stopped), the rule's verdict is
        /// added to the status.
        /// </summary>
        public void SetResults(TestStatus status, string testName, EarSide side, int probeCorrelation, bool forcedStart)
        {
            RecordedData recorded = CurrentSession?.Test.FirstOrDefault(test => test.TestName == testName)?.GetData(side);
            if (recorded == null)
            {
                return;
            }

            if (recorded.Settings.EnablePassRefer
                && (status & (TestStatus.ResultPass | TestStatus.ResultRefer | TestStatus.Abort)) == 0
                && recorded.HasData)
            {
                status |= recorded.Verdict();
            }

            recorded.Measured.TestStatus = (int)status;
            recorded.Measured.ProbeCorrelation = probeCorrelation;
            recorded.Measured.ForcedStart |= forcedStart;
        }

        /// <summary>
        /// Whether the test has results for the ear in the session on screen.
        /// </summary>
        public bool HasData(string testName, EarSide side)
        {
            return GetTestRecordByName(testName)?.HasData(side) ?? false;
        }

        /// <summary>
        /// Drops the test's results for the ear in the current session.
        /// </summary>
        public void ClearTestRecord(string testName, EarSide side)
        {
            TestRecord record = CurrentSession?.Test.FirstOrDefault(test => test.TestName == testName);
            if (record == null)
            {
                return;
            }

            for (int i = 0; i < record.Data.Count; i++)
            {
                if (record.Data[i].Measured.Earside == side)
                {
                    record.Data[i] = new RecordedData(side, record.Data[i].Settings);
                }
            }
        }

        /// <summary>
        /// Whether the current session has results.
        /// </summary>
        public bool AnyTestHasData()
        {
            return CurrentSession?.HasData(EarSide.Both) ?? false;
        }

        /// <summary>
        /// Whether the current session has results not saved yet.
        /// </summary>
        public bool CurrentTestHasData()
        {
            return AnyTestHasData();
        }

        /// <summary>
        /// Whether the current test has results for the ear in the session on screen.
        /// </summary>
        public bool CurrentTestHasData(EarSide side)
        {
            Test current = TestManager.Instance().CurrentTest;
            return current?.TestSettings != null && HasData(current.TestSettings.TestName, side);
        }

        /// <summary>
        /// Whether the point (frequency or level Guid) has results in the session on screen.
        /// </summary>
        public bool PointHasData(string guid)
        {
            return SelectedSession != null && SelectedSession.Test
                .SelectMany(record => record.Data)
                .SelectMany(data => data.Measured.TestLines)
                .Any(line => line.FrequencyGuid == guid || line.LevelGuid == guid);
        }

        /// <summary>
        /// Puts the client's saved DPOAE sessions after the current session, newest first.
        /// </summary>
        public void LoadSessions(IEnumerable<ISession> sessions)
        {
            Session current = SessionList.FirstOrDefault(session => session.IsCurrent);
            SessionList.Clear();
            if (current != null)
            {
                SessionList.Add(current);
            }

            foreach (ISession isession in (sessions ?? Enumerable.Empty<ISession>()).OrderByDescending(session => session.CreateDate))
            {
                Session session = FromISession(isession);
                if (session != null)
                {
                    SessionList.Add(session);
                }
            }

            if (SelectedSession == null || !SessionList.Contains(SelectedSession))
            {
                SelectedSession = SessionList.FirstOrDefault();
            }
        }

        /// <summary>
        /// A new database session of the selected client for the current session.
        /// </summary>
        public ISession GetISession()
        {
            return GetISession(CurrentSession?.Created ?? DateTime.Now, LogicManager.SuiteControl.Database.SelectedPatient);
        }

        /// <summary>
        /// A new database session of the client, created at the date.
        /// </summary>
        public ISession GetISession(DateTime createDate, IPatient patient)
        {
            ISession isession = patient.GetInstance<ISession>();
            isession.ModuleId = ModuleId.DPOAE.ToGuid();
            isession.CreateDate = createDate;
            isession.Name = CurrentSession?.ProtocolName ?? string.Empty;
            return isession;
        }

        /// <summary>
        /// Saves the current session as the database session; with clear, the current session is
        /// emptied afterwards and its records rebuilt. A failed save raises SaveError.
        /// </summary>
        public void SaveSession(ISession isession, bool clear, IGeneralHardware hardware)
        {
            Session session = CurrentSession;
            if (session == null || isession == null)
            {
                return;
            }

            if (!TrySave(session, isession))
            {
                return;
            }

            session.ISession = isession;
            if (clear)
            {
                ClearSession();
                CreateTestRecords(lastProtocols);
            }
        }

        /// <summary>
        /// Writes the session on screen into the database session; with save, it is saved too.
        /// </summary>
        public void SaveISession(ISession isession, bool save)
        {
            if (SelectedSession == null)
            {
                return;
            }

            Fill(isession, SelectedSession);
            if (save && TrySave(SelectedSession, isession))
            {
                SelectedSession.ISession = isession;
            }
        }

        /// <summary>
        /// Saves the session as the database session.
        /// </summary>
        public void SaveISession(Session session, ISession isession)
        {
            if (TrySave(session, isession))
            {
                session.ISession = isession;
            }
        }

        /// <summary>
        /// Saves a changed saved session (its report) to its database session.
        /// </summary>
        public void UpdateSession(Session session)
        {
            if (session?.ISession != null)
            {
                TrySave(session, session.ISession);
            }
        }

        /// <summary>
        /// Takes the protocol the current session is measured with into its records (after a
        /// protocol came from the instrument).
        /// </summary>
        public void SetCurrentProtocolSettings(ProtocolSettingsCollection protocols)
        {
            ProtocolSettings protocol = protocols.GetProtocolSettings(LogicManager.EarSide);
            Session session = CurrentSession;
            if (protocol == null || session == null)
            {
                return;
            }

            session.ProtocolName = protocol.Name;
            session.Settings[0].Settings = protocol.GeneralProtocolSettings.Clone();
        }

        /// <summary>
        /// Takes the current protocol of the measured ear (a temporary edit with added points) into
        /// the session: its name, whether it is temporary, and the tests' settings for that ear;
        /// records of tests the session lacks are added, results are kept.
        /// </summary>
        public static void UpdateCurrentProtocolSettings(Session session, ProtocolSettingsCollection protocols, LogicManager logicManager)
        {
            ProtocolSettings protocol = logicManager.CurrentProtocol ?? protocols.GetProtocolSettings(logicManager.EarSide);
            if (session == null || protocol == null)
            {
                return;
            }

            session.ProtocolName = protocol.Name;
            session.Settings[0].Settings.Temporary = protocol.Temporary;
            foreach (TestSettings test in protocol.Tests)
            {
                TestRecord record = session.Test.FirstOrDefault(item => item.TestName == test.TestName);
                if (record == null)
                {
                    session.Test.Add(new TestRecord(test.TestName, test.CommonSettings, test.CommonSettings));
                    continue;
                }

                RecordedData recorded = record.GetData(logicManager.EarSide);
                if (recorded != null)
                {
                    recorded.Settings = test.CommonSettings.Copy;
                }
            }
        }

        private static bool IsSamePoint(DPTestLine existing, DPTestLine line)
        {
            if (!string.IsNullOrEmpty(line.FrequencyGuid))
            {
                return existing.FrequencyGuid == line.FrequencyGuid;
            }

            if (!string.IsNullOrEmpty(line.LevelGuid))
            {
                return existing.LevelGuid == line.LevelGuid;
            }

            return Math.Abs(existing.F2 - line.F2) < 0.5 && Math.Abs(existing.L1 - line.L1) < 0.5;
        }

        private bool TrySave(Session session, ISession isession)
        {
            try
            {
                Fill(isession, session);
                isession.Save();
                return true;
            }
            catch (Exception exception) when (!(exception is OutOfMemoryException))
            {
                SaveError?.Invoke(this, EventArgs.Empty);
                return false;
            }
        }

        /// <summary>
        /// Writes the session into the database session: module, name, date, report, the session's
        /// settings as the protocol settings and each test's record as a test of the session (the
        /// tests it already holds are written over, in order).
        /// </summary>
        private static void Fill(ISession isession, Session session)
        {
            isession.ModuleId = ModuleId.DPOAE.ToGuid();
            isession.Name = session.ProtocolName;
            isession.CreateDate = session.Created;
            isession.Report = session.Settings.FirstOrDefault()?.Report ?? string.Empty;
            if (isession.Protocol != null)
            {
                isession.Protocol.ModuleId = ModuleId.DPOAE.ToGuid();
                isession.Protocol.Name = session.ProtocolName;
                isession.Protocol.Settings = session.SettingsXml();
            }

            List<ITest> stored = isession.Tests?.ToList() ?? new List<ITest>();
            for (int i = 0; i < session.Test.Count; i++)
            {
                TestRecord record = session.Test[i];
                ITest test = i < stored.Count ? stored[i] : isession.GetInstance<ITest>();
                test.Name = record.TestName;
                test.EarSideId = record.HasData(EarSide.Left) ? (record.HasData(EarSide.Right) ? 4 : 2) : (record.HasData(EarSide.Right) ? 3 : 1);
                test.Data = record.ToXml();
            }
        }

        /// <summary>
        /// The DPOAE session a database session holds (its settings, and a record per test), or
        /// null when it holds none.
        /// </summary>
        private static Session FromISession(ISession isession)
        {
            byte[] settings = isession.Protocol?.Settings;
            List<ITest> tests = (isession.Tests ?? Enumerable.Empty<ITest>()).Where(test => test.Data != null && test.Data.Length > 0).ToList();
            if ((settings == null || settings.Length == 0) && tests.Count == 0)
            {
                return null;
            }

            try
            {
                Session session = settings == null || settings.Length == 0 ? new Session(string.Empty) : Session.FromXml(settings);
                if (tests.Count > 0)
                {
                    session.Test = tests.Select(test => TestRecord.FromXml(test.Data)).ToList();
                }

                session.ISession = isession;
                session.IsCurrent = false;
                session.Created = isession.CreateDate;
                session.ProtocolName = string.IsNullOrEmpty(session.ProtocolName) ? isession.Name ?? string.Empty : session.ProtocolName;
                session.Settings[0].Report = isession.Report ?? session.Settings[0].Report;
                return session;
            }
            catch (Exception exception) when (exception is InvalidOperationException || exception is XmlException)
            {
                return null;
            }
        }
    }
}
