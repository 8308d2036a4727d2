using System.IO;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SoltaRia.Dto;
using OlderSession = ZALNERO.Common.DatabaseInterface.ISession;
using OlderTest = ZALNERO.Common.DatabaseInterface.ITest;

namespace ZALNERO.Common.Data.DataConverter
{
    /// <summary>
    /// Fills a session from a session document, read by the Noah converters' session tool
    /// (SoltaRia.Tools.SessionTool).
    /// </summary>
    public static class SessionTool
    {
        /// <summary>
        /// Fills the target (a session of the suite's database interface or of the older one) with
        /// the document's protocol settings, report and one test per Test element (name, data and
        /// settings); false when the document can't be read or the target is neither kind.
        /// </summary>
        public static bool Convert<T>(XmlDocument ralviNor2, T target) where T : class
        {
            SessionDTO session = SoltaRia.Tools.SessionTool.Convert(ralviNor2);
            if (session == null)
            {
                return false;
            }

            switch (target)
            {
                case ISession suiteSession:
                    Fill(session, suiteSession);
                    return true;
                case OlderSession olderSession:
                    Fill(session, olderSession);
                    return true;
                default:
                    return false;
            }
        }

        private static void Fill(SessionDTO session, ISession target)
        {
            if (target.Protocol != null)
            {
                target.Protocol.Settings = session.Protocol.Settings;
            }

            target.Report = session.Report;
            foreach (TestDTO test in session.Tests ?? new TestDTO[0])
            {
                ITest targetTest = target.GetInstance<ITest>();
                targetTest.Name = test.Name;
                targetTest.Data = test.Data;
                targetTest.Settings = test.Settings;
            }
        }

        /// <summary>
        /// The older session keeps its settings document and its tests' data as streams; it has no report.
        /// </summary>
        private static void Fill(SessionDTO session, OlderSession target)
        {
            if (session.Protocol.Settings != null)
            {
                target.Settings = Stream(session.Protocol.Settings);
            }

            foreach (TestDTO test in session.Tests ?? new TestDTO[0])
            {
                OlderTest targetTest = target.NewTest(test.Name);
                targetTest.Data = Stream(test.Data ?? new byte[0]);
                targetTest.TestSettings = test.Settings;
            }
        }

        /// <summary>
        /// A growable stream holding the bytes, at its start.
        /// </summary>
        private static MemoryStream Stream(byte[] bytes)
        {
            var stream = new MemoryStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Position = 0;
            return stream;
        }
    }
}
