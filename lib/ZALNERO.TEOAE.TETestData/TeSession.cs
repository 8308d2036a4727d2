using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// A TE session: the protocol it runs and a test per protocol test. The session being measured
    /// has no database session yet; a stored one is read from its database session, whose protocol
    /// settings hold the protocol and whose tests hold each test's settings and results as XML.
    /// </summary>
    public class TeSession
    {
        /// <summary>
        /// A new session of the patient measuring the protocol's tests.
        /// </summary>
        public TeSession(IGeneralHardware hardware, IConfiguration configuration, IPatient patient, ProtocolSettings protocolSettings)
        {
            Hardware = hardware;
            Patient = patient;
            Created = DateTime.Now;
            Tests = new List<TETest>();
            SetProtocolSettings(protocolSettings);
        }

        /// <summary>
        /// A stored session read from the database.
        /// </summary>
        public TeSession(ISession session)
        {
            Session = session;
            Created = session.CreateDate;
            Report = session.Report;
            Tests = new List<TETest>();
            ProtocolSettings = ReadProtocol(session);
            List<ITest> stored = session.Tests?.ToList() ?? new List<ITest>();
            for (int i = 0; i < stored.Count; i++)
            {
                TestSettings settings = i < ProtocolSettings.Tests.Count ? ProtocolSettings.Tests[i] : new TestSettings(true);
                ReadTestSettings(stored[i], settings);
                var test = new TETest(settings);
                ReadResult(stored[i], test);
                Tests.Add(test);
            }
        }

        /// <summary>
        /// Whether sessions measured on simulated hardware may be saved: only when the suite was
        /// started with the "EnableSavingSimulationData" argument.
        /// </summary>
        public static bool CanSaveSimulationData
        {
            get { return Environment.GetCommandLineArgs().Any(argument => argument.ToLowerInvariant().Contains("enablesavingsimulationdata")); }
        }

        public List<TETest> Tests { get; private set; }

        /// <summary>
        /// The database session of a stored session; null for the session being measured.
        /// </summary>
        public ISession Session { get; private set; }

        public DateTime Created { get; private set; }

        /// <summary>
        /// Whether the session was saved on its own, without the user asking.
        /// </summary>
        public bool IsAutoSaved { get; set; }

        public ProtocolSettings ProtocolSettings { get; private set; }

        public IGeneralHardware Hardware { get; private set; }

        public IPatient Patient { get; private set; }

        /// <summary>
        /// The report written for the session.
        /// </summary>
        public string Report { get; set; }

        public ProtocolSettings GetProtocolSettings()
        {
            return ProtocolSettings;
        }

        /// <summary>
        /// Whether a test has a response in the ear (either ear for both).
        /// </summary>
        public bool HasData(EarSide side)
        {
            return Tests.Any(test => test.HasData(side));
        }

        /// <summary>
        /// Whether a test has a response, or when asked only a probe check, in the ear.
        /// </summary>
        public bool HasData(EarSide side, bool includeProbeCheck)
        {
            return Tests.Any(test => test.HasData(side, includeProbeCheck));
        }

        /// <summary>
        /// Whether there is something to save in the ear.
        /// </summary>
        public bool CanSave(EarSide side)
        {
            return HasData(side);
        }

        /// <summary>
        /// Drops what every test measured in the ear (or both ears).
        /// </summary>
        public void Clear(EarSide side)
        {
            foreach (TETest test in Tests)
            {
                test.Clear(side);
            }
        }

        /// <summary>
        /// Runs the session with the protocol: a test per protocol test, each keeping what it
        /// measured when the protocol test at its place has the same name.
        /// </summary>
        public void SetProtocolSettings(ProtocolSettings protocolSettings)
        {
            ProtocolSettings = protocolSettings ?? new ProtocolSettings(false);
            var tests = new List<TETest>();
            for (int i = 0; i < ProtocolSettings.Tests.Count; i++)
            {
                TestSettings settings = ProtocolSettings.Tests[i];
                TETest test = i < Tests.Count && Tests[i].Name == settings.Name ? Tests[i] : new TETest(settings);
                test.Settings = settings;
                tests.Add(test);
            }

            Tests = tests;
        }

        public void SetForcedStartAll(bool value)
        {
            foreach (TETest test in Tests)
            {
                test.SetForcedStart(EarSide.Both, value);
            }
        }

        public void SetHardware(IGeneralHardware hardware)
        {
            Hardware = hardware;
        }

        /// <summary>
        /// Whether a test of the session can be drawn over the given test.
        /// </summary>
        public bool HasOverlayableTests(TETest test)
        {
            return test != null && Tests.Any(test.IsOverlayable);
        }

        /// <summary>
        /// A deep copy of the session being measured.
        /// </summary>
        public TeSession Copy
        {
            get
            {
                var copy = (TeSession)MemberwiseClone();
                copy.ProtocolSettings = ProtocolSettings.Copy;
                copy.Tests = Tests.Select(test => test.Copy).ToList();
                for (int i = 0; i < copy.Tests.Count && i < copy.ProtocolSettings.Tests.Count; i++)
                {
                    copy.Tests[i].Settings = copy.ProtocolSettings.Tests[i];
                }

                return copy;
            }
        }

        /// <summary>
        /// Writes the session into a database session: module, name, protocol, and a test per
        /// test with its ears, settings and results.
        /// </summary>
        public static ISession GetISession(ISession iSession, TeSession session, IConfiguration configuration)
        {
            iSession.ModuleId = ModuleId.TEOAE.ToGuid();
            iSession.Name = session.ProtocolSettings.Name;
            if (!string.IsNullOrEmpty(session.Report))
            {
                iSession.Report = session.Report;
            }

            if (iSession.CreateDate == default(DateTime))
            {
                iSession.CreateDate = session.Created;
            }

            IProtocol protocol = iSession.Protocol;
            if (protocol != null)
            {
                protocol.ModuleId = ModuleId.TEOAE.ToGuid();
                protocol.UniqueId = session.ProtocolSettings.Guid;
                protocol.Name = session.ProtocolSettings.Name;
                XmlDocument document = XmlHelper.CreateDocument("TEOAESession");
                session.ProtocolSettings.SaveToXML(document.DocumentElement);
                if (configuration != null)
                {
                    document.DocumentElement.WriteValue("@Suite", configuration.SuiteName);
                }

                protocol.Settings = document.ToBytes();
            }

            foreach (TETest test in session.Tests)
            {
                ITest stored = iSession.GetInstance<ITest>();
                if (stored == null)
                {
                    continue;
                }

                stored.Name = test.Name;
                stored.EarSideId = (int)GetEarSideId(test);
                XmlDocument settings = XmlHelper.CreateDocument("TEOAETestSettings");
                test.Settings.SaveToXML(settings.DocumentElement);
                stored.Settings = settings.OuterXml;
                XmlDocument result = XmlHelper.CreateDocument("TEOAETestResult");
                test.SaveResultToXML(result.DocumentElement);
                stored.Data = result.ToBytes();
            }

            return iSession;
        }

        private static EarSideId GetEarSideId(TETest test)
        {
            bool left = test.HasData(EarSide.Left, true);
            bool right = test.HasData(EarSide.Right, true);
            if (left && right)
            {
                return EarSideId.B;
            }

            return left ? EarSideId.L : right ? EarSideId.R : EarSideId.Na;
        }

        private static ProtocolSettings ReadProtocol(ISession session)
        {
            var protocol = new ProtocolSettings(true) { Name = session.Name ?? string.Empty };
            byte[] settings = session.Protocol?.Settings;
            if (settings == null || settings.Length == 0)
            {
                return protocol;
            }

            try
            {
                XmlDocument document = XmlHelper.Load(settings);
                XmlElement element = document.DocumentElement.SelectElements("Protocol").FirstOrDefault();
                if (element != null)
                {
                    protocol.LoadFromXML(element);
                }
            }
            catch (XmlException)
            {
            }

            return protocol;
        }

        private static void ReadTestSettings(ITest stored, TestSettings settings)
        {
            if (string.IsNullOrEmpty(stored.Settings))
            {
                return;
            }

            try
            {
                XmlDocument document = XmlHelper.Load(Encoding.UTF8.GetBytes(stored.Settings));
                XmlElement element = document.DocumentElement.SelectElements("Test").FirstOrDefault();
                if (element != null)
                {
                    settings.LoadFromXML(element);
                }
            }
            catch (XmlException)
            {
            }
        }

        private static void ReadResult(ITest stored, TETest test)
        {
            if (stored.Data == null || stored.Data.Length == 0)
            {
                return;
            }

            try
            {
                XmlDocument document = XmlHelper.Load(stored.Data);
                XmlElement element = document.DocumentElement.SelectElements("Data").FirstOrDefault();
                if (element != null)
                {
                    test.LoadResultFromXML(element);
                }
            }
            catch (XmlException)
            {
            }
        }
    }
}
