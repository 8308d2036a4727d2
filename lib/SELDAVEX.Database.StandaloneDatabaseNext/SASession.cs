using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.StandaloneDatabaseNext
{
    /// <summary>
    /// A session of a standalone client: its protocol, tests, preview image and report.
    /// </summary>
    public class SASession : EternalMarshalByRefObject, ISession
    {
        private readonly List<SATest> tests = new List<SATest>();

        internal SASession(SAPatient patient, Guid uniqueId)
        {
            Patient = patient;
            UniqueId = uniqueId;
        }

        /// <summary>Identifies the session within its client's store.</summary>
        public Guid UniqueId { get; }

        public string Name { get; set; }

        public Guid ModuleId { get; set; }

        public DateTime CreateDate { get; set; }

        public IProtocol Protocol { get; } = new SAProtocol();

        public IEnumerable<ITest> Tests
        {
            get
            {
                lock (tests)
                {
                    return tests.ToArray();
                }
            }
        }

        /// <summary>The standalone database knows no screener.</summary>
        public string ScreenerName => null;

        /// <summary>The examiner signed in when the session was made.</summary>
        public IExaminer Examiner { get; private set; } = new SAExaminer(Environment.UserName);

        public string Image { get; set; }

        public string Report { get; set; }

        internal SAPatient Patient { get; }

        /// <summary>A new test added to this session (ITest), or the session's protocol (IProtocol).</summary>
        public T GetInstance<T>() where T : class
        {
            if (typeof(T).IsAssignableFrom(typeof(SATest)))
            {
                var test = new SATest();
                lock (tests)
                {
                    tests.Add(test);
                }

                return test as T;
            }

            return Protocol as T;
        }

        /// <summary>The standalone database records no hardware with a session.</summary>
        public IHardwareInfo GetHardwareInfo()
        {
            return null;
        }

        /// <summary>
        /// Adds the session's name, module and create date to the protocol settings document, so
        /// they travel with the settings when those are copied elsewhere. Settings that are no XML
        /// document stay as they are.
        /// </summary>
        public void EmbedMetaDataInProtocolSettings()
        {
            if (Protocol.Settings == null || Protocol.Settings.Length == 0)
            {
                return;
            }

            XDocument settings;
            try
            {
                using (var stream = new MemoryStream(Protocol.Settings))
                {
                    settings = XDocument.Load(stream);
                }
            }
            catch (XmlException)
            {
                return;
            }

            settings.Root.Elements("MetaData").Remove();
            settings.Root.Add(new XElement("MetaData",
                new XElement("SessionName", Name ?? string.Empty),
                new XElement("ModuleId", ModuleId.ToString("D")),
                new XElement("CreateDate", CreateDate.ToString("o", CultureInfo.InvariantCulture))));
            using (var stream = new MemoryStream())
            {
                settings.Save(stream);
                Protocol.Settings = stream.ToArray();
            }
        }

        /// <summary>Stores the session (and a new client with it) in the database.</summary>
        public void Save(bool isLogging = true)
        {
            Patient.SaveSession(this);
        }

        /// <summary>Removes the session from the database.</summary>
        public void Delete()
        {
            Patient.DeleteSession(this);
        }

        internal XElement ToXml()
        {
            var session = new XElement("Session",
                new XAttribute("UniqueId", UniqueId.ToString("D")),
                new XAttribute("ModuleId", ModuleId.ToString("D")),
                new XAttribute("CreateDate", CreateDate.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute("Examiner", Examiner.Name ?? string.Empty),
                new XElement("Name", Name ?? string.Empty),
                ((SAProtocol)Protocol).ToXml());
            if (Image != null)
            {
                session.Add(new XElement("Image", Image));
            }

            if (Report != null)
            {
                session.Add(new XElement("Report", Report));
            }

            session.Add(Tests.Cast<SATest>().Select(test => test.ToXml()));
            return session;
        }

        internal static SASession FromXml(SAPatient patient, XElement element)
        {
            var session = new SASession(patient, Guid.Parse((string)element.Attribute("UniqueId")))
            {
                ModuleId = Guid.Parse((string)element.Attribute("ModuleId")),
                CreateDate = SAPatient.ParseDate((string)element.Attribute("CreateDate")),
                Name = (string)element.Element("Name"),
                Image = (string)element.Element("Image"),
                Report = (string)element.Element("Report"),
            };
            if (element.Attribute("Examiner") != null)
            {
                session.Examiner = new SAExaminer((string)element.Attribute("Examiner"));
            }

            ((SAProtocol)session.Protocol).ReadXml(element.Element("Protocol"));
            session.tests.AddRange(element.Elements("Test").Select(SATest.FromXml));
            return session;
        }
    }
}
