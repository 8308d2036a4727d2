using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// A DPOAE session: the results of the tests of one protocol for both ears, the protocol's
    /// settings and report, and the database session it was saved as (none for the current
    /// session until it is saved).
    /// </summary>
    public class Session
    {
        public Session()
        {
            Created = DateTime.Now;
            ProtocolName = string.Empty;
            SuiteInfo = string.Empty;
            Settings = new List<SessionSettings>();
            Test = new List<TestRecord>();
        }

        /// <summary>
        /// A new session measured with the suite described.
        /// </summary>
        public Session(string suiteInfo)
            : this()
        {
            SuiteInfo = suiteInfo ?? string.Empty;
            Settings.Add(new SessionSettings());
        }

        /// <summary>
        /// Whether simulated results may be saved: only when the suite was started with the
        /// "EnableSavingSimulationData" argument.
        /// </summary>
        public static bool CanSaveSimulationData
        {
            get { return Environment.GetCommandLineArgs().Any(argument => argument.ToLowerInvariant().Contains("enablesavingsimulationdata")); }
        }

        /// <summary>
        /// The suite (name and version) the session was measured with.
        /// </summary>
        public string SuiteInfo { get; set; }

        public DateTime Created { get; set; }

        public string ProtocolName { get; set; }

        public List<SessionSettings> Settings { get; set; }

        /// <summary>
        /// One record per test of the protocol, in protocol order.
        /// </summary>
        public List<TestRecord> Test { get; set; }

        /// <summary>
        /// The session being measured (entry 0 of the session list).
        /// </summary>
        [XmlIgnore]
        public bool IsCurrent { get; set; }

        /// <summary>
        /// The session was saved automatically (when the database disconnected).
        /// </summary>
        public bool IsAutoSaved { get; set; }

        /// <summary>
        /// The database session this one was saved as or loaded from.
        /// </summary>
        [XmlIgnore]
        public ISession ISession { get; set; }

        /// <summary>
        /// The instrument the session was measured with.
        /// </summary>
        [XmlIgnore]
        public IHardwareInfo HardwareInfo { get; set; }

        /// <summary>
        /// Whether any test has results for the ear (either ear for Both).
        /// </summary>
        public bool HasData(EarSide side)
        {
            return Test.Any(record => record.HasData(side));
        }

        /// <summary>
        /// Whether the session holds results that can be drawn over results of the settings.
        /// </summary>
        public bool IsOverlayable(CommonSettings settings)
        {
            return Test.Any(record => record.Data.Any(data => data.HasData && settings != null && settings.IsComparable(data.Settings)));
        }

        /// <summary>
        /// A deep copy (the database session and instrument are shared).
        /// </summary>
        public Session Copy()
        {
            Session copy = FromXml(ToXml());
            copy.IsCurrent = IsCurrent;
            copy.ISession = ISession;
            copy.HardwareInfo = HardwareInfo;
            return copy;
        }

        /// <summary>
        /// The session as XML (as saved in the database).
        /// </summary>
        public string ToXml()
        {
            var serializer = new XmlSerializer(typeof(Session));
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>
        /// The session without its tests (as stored in the database session's protocol settings;
        /// the tests are stored as tests of the database session).
        /// </summary>
        public byte[] SettingsXml()
        {
            Session settings = FromXml(ToXml());
            settings.Test.Clear();
            return DpXml.ToBytes(settings);
        }

        /// <summary>
        /// The session the XML holds, whatever its root is named.
        /// </summary>
        public static Session FromXml(string xml)
        {
            return WithSettings(DpXml.Read<Session>(xml));
        }

        /// <summary>
        /// The session the XML holds, whatever its root is named.
        /// </summary>
        public static Session FromXml(byte[] xml)
        {
            return WithSettings(DpXml.Read<Session>(xml));
        }

        private static Session WithSettings(Session session)
        {
            if (session.Settings.Count == 0)
            {
                session.Settings.Add(new SessionSettings());
            }

            return session;
        }
    }
}
