using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SoltaRia.Dto;

namespace ZALNERO.Common.Data.DataConverter
{
    /// <summary>
    /// Fills a session from a session document, read by the Noah converters' session tool
    /// (SoltaRia.Tools.SessionTool).
    /// </summary>
    public static class SessionTool
    {
        /// <summary>
        /// Sets the target's protocol settings and report and adds one test per Test element (name,
        /// data and settings); false when the document can't be read.
        /// </summary>
        public static bool Convert<T>(XmlDocument ralviNor2, T target) where T : ISession
        {
            SessionDTO session = SoltaRia.Tools.SessionTool.Convert(ralviNor2);
            if (session == null || target == null)
            {
                return false;
            }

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

            return true;
        }
    }
}
