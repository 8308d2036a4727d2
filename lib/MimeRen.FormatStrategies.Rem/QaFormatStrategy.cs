/*
 * Save builds a new action from the QA element, and Update rewrites an existing action from it.
 * Both find the element with the same XPath lookup and store its markup as the action's public
 * data. Neither report method writes anything.
 */
using System;
using System.Text;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen.FormatStrategies.Rem
{
    /// <summary>
    /// Writes a module's quality assurance entry (other information, format 0, the module as format
    /// extension): the session document's QA element as public data; no entry without one.
    /// </summary>
    internal class QaFormatStrategy : IActionFormatStrategy
    {
        private readonly SessionsGenerator sessionsGenerator;
        private readonly FormatExtModuleIdTypes formatExt;

        public QaFormatStrategy(SessionsGenerator sessionsGenerator, FormatExtModuleIdTypes formatExt)
        {
            this.sessionsGenerator = sessionsGenerator;
            this.formatExt = formatExt;
        }

        /// <summary>
        /// The action comes from the module server held by the sessions generator. The caller
        /// receives it to store, with the group id linking it to the session's other actions.
        /// </summary>
        public INoahXAction Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId)
        {
            XmlNode qa = Qa(ralviNor);
            if (qa == null)
            {
                return null;
            }

            INoahXAction action = sessionsGenerator.ModuleServer.CreateAction();
            action.Description = "Quality assurance";
            action.DataType.Code = (short)DataType.OtherInformation;
            action.DataType.Format = 0;
            action.DataType.FormatExt = (short)formatExt;
            // OuterXml keeps the element's own tag and attributes. Encoding.UTF8.GetBytes writes
            // no byte order mark.
            action.PublicData = Encoding.UTF8.GetBytes(qa.OuterXml);
            action.ActionGroup = groupId;
            return action;
        }

        public void Update(INoahXAction action, XmlDocument ralviNor, EarSideId earSideId)
        {
            XmlNode qa = Qa(ralviNor);
            // Without a QA element, the action keeps its earlier public data instead of being
            // cleared.
            if (qa != null)
            {
                action.PublicData = Encoding.UTF8.GetBytes(qa.OuterXml);
            }
        }

        /// <summary>
        /// QA has no report action, so callers get null.
        /// </summary>
        public INoahXAction SaveReport(XmlDocument ralviNor, DateTime groupId)
        {
            return null;
        }

        public void UpdateReport(INoahXAction action, XmlDocument ralviNor)
        {
        }

        private static XmlNode Qa(XmlDocument ralviNor)
        {
            // local-name() ignores namespaces and accepts either spelling. With "//", the first
            // match in document order wins. A null document gives null.
            return ralviNor?.SelectSingleNode("//*[local-name()='QA' or local-name()='Qa']");
        }
    }
}
