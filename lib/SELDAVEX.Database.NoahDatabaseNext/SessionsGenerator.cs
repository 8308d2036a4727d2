using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using Syrora.Compress;
using ZALNERO.Common.Data.DataConverter;
using ZALNERO.Common.XmlTools;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// What a module's session generator of the first kind shares: the module server, the session
    /// document of a session and back, the compressed session document behind a standard record, and
    /// storing actions in Noah.
    /// </summary>
    public abstract class SessionsGenerator : ISessionsGenerator
    {
        /// <summary>
        /// The largest public data Noah (3.x and later) stores.
        /// </summary>
        private const int PublicBlobBig = 3000000;

        private const short JournalCode = (short)DataType.Report;

        /// <summary>
        /// Data type of a module's quality assurance entries (other information).
        /// </summary>
        protected const DataType dtc_Qa = DataType.OtherInformation;

        protected SessionsGenerator(INoahXModuleInterface moduleServer)
        {
            ModuleServer = moduleServer;
        }

        public INoahXModuleInterface ModuleServer { get; }

        /// <summary>
        /// The Noah module id of the program that wrote the session being loaded.
        /// </summary>
        protected int NoahModuleID { get; set; }

        public abstract List<ISession> CreateSessionList();

        public abstract bool Load(IEnumerable<INoahXAction> objects, ISession destination);

        public abstract void Save(ISession session, DateTime groupId);

        /// <summary>
        /// Replaces the session's actions by new ones of the same action group.
        /// </summary>
        public virtual void Update(INoahXAction objA, INoahXAction objB, INoahXAction journalExisting, ISession session)
        {
            DateTime groupId = objA?.ActionGroup ?? session.CreateDate;
            Remove(objA, objB, journalExisting);
            Save(session, groupId);
        }

        /// <summary>
        /// Deletes the given actions from the sessions holding them.
        /// </summary>
        public virtual void Remove(INoahXAction objA, INoahXAction objB, INoahXAction journal)
        {
            foreach (INoahXAction action in new[] { objA, objB, journal }.Where(action => action != null))
            {
                ModuleServer.CurrentClient?.Sessions?.Filter?.Reset();
                INoahXSession session = ModuleServer.CurrentClient?.Sessions?.FirstOrDefault(s => s.Actions.Any(a => a.ID == action.ID));
                session?.Actions.Remove(action.ID);
            }
        }

        /// <summary>
        /// Lets the client's sessions show the module's data types only (all, in this base).
        /// </summary>
        protected virtual void SetSessionsFilter()
        {
            ModuleServer.CurrentClient.Sessions.Filter.Reset();
        }

        /// <summary>
        /// Fills the session from the session document and names it after the document's protocol.
        /// </summary>
        protected void CreateISessionFromRalviNor2(XmlDocument document, ISession target)
        {
            if (document != null && SessionTool.Convert(document, target))
            {
                target.Name = XmlHelper.ReadValue(document.DocumentElement, "Session/ProtocolName", string.Empty);
            }
        }

        /// <summary>
        /// The session document of the session: its protocol name and settings and one Test element
        /// per test holding the test's data, name and settings.
        /// </summary>
        protected XmlDocument CreateRalviNor2FromISession(ModuleId moduleId, ISession session)
        {
            XmlDocument document = XmlHelper.CreateDocument("SaData", $"{moduleId}Data.xsd", moduleId == ModuleId.PTA ? string.Empty : "1");
            XmlElement sessionElement = XmlHelper.AddElement(document.DocumentElement, "Session");
            XmlElement platform = XmlHelper.AddElement(sessionElement, "Platform", string.Empty);
            platform.SetAttribute("FirmwareVersion", string.Empty);
            XmlHelper.AddElement(sessionElement, "ProtocolName", session.Name);
            session.EmbedMetaDataInProtocolSettings();
            if (session.Protocol?.Settings != null && session.Protocol.Settings.Length != 0)
            {
                XmlHelper.AddElement(sessionElement, "Settings").InnerXml = XmlHelper.Load(session.Protocol.Settings).DocumentElement.InnerXml;
            }

            foreach (ITest test in session.Tests.Where(test => test.Data != null))
            {
                XmlElement testElement = XmlHelper.AddElement(sessionElement, "Test");
                testElement.InnerXml = XmlHelper.Load(test.Data).DocumentElement.InnerXml;
                XmlElement name = XmlHelper.SelectSingleNode(testElement, "TestName") ?? (XmlElement)testElement.PrependChild(document.CreateElement("TestName", XmlHelper.Namespace));
                name.InnerText = test.Name;
                XmlElement items = XmlHelper.SelectSingleNode(testElement, "ITestItems") ?? (XmlElement)testElement.PrependChild(document.CreateElement("ITestItems", XmlHelper.Namespace));
                XmlElement settings = XmlHelper.SelectSingleNode(items, "Settings") ?? (XmlElement)items.AppendChild(document.CreateElement("Settings", XmlHelper.Namespace));
                settings.InnerText = test.Settings;
            }

            return document;
        }

        /// <summary>
        /// Writes the session document, compressed, after what the writer holds (a standard record of
        /// maxAllowedLength bytes); false, writing nothing, when it would not fit Noah's public data.
        /// </summary>
        public bool WritePrivateXmlToPublicPartCompress(XmlDocument xml, ref BinaryWriter bw, int maxAllowedLength = 0)
        {
            using (var source = new MemoryStream())
            using (var result = new MemoryStream())
            {
                xml.Save(source);
                source.Position = 0;
                CompressorFactory.GetCompressor(CompressionMethod.Ppmd).Compress(source, result);
                if (result.Length > PublicBlobBig - maxAllowedLength)
                {
                    return false;
                }

                bw.Write(result.GetBuffer(), 0, (int)result.Length);
                bw.Flush();
                return true;
            }
        }

        /// <summary>
        /// Stores the action in the current session; a null action is skipped.
        /// </summary>
        protected void SaveActionToNoah(INoahXAction action)
        {
            if (action != null)
            {
                ModuleServer.CurrentSession.Actions.Add(action);
            }
        }

        /// <summary>
        /// Stores the action in the action group (its own when groupId is the default).
        /// </summary>
        protected void SaveActionToNoah(INoahXAction action, DateTime groupId)
        {
            if (action != null && groupId != default(DateTime))
            {
                action.ActionGroup = groupId;
            }

            SaveActionToNoah(action);
        }

        protected bool IsSuiteAction(INoahXAction action, HimsaModuleIdentification suite)
        {
            return action != null && action.ModuleID == (int)suite;
        }

        /// <summary>
        /// True when the action's format extension names the module.
        /// </summary>
        protected bool IsSupportedDatatype(INoahXAction action, FormatExtModuleIdTypes module)
        {
            return action?.DataType != null && action.DataType.FormatExt == (short)module;
        }

        /// <summary>
        /// One session per action group (groups dated 1899 left out): its measurement actions and its
        /// journal, in that order (as Load takes them: A, B, journal).
        /// </summary>
        protected List<ISession> GetISessionsFromFilteredNoahActions(List<INoahXAction> actions, ModuleId moduleId)
        {
            var sessions = new List<ISession>();
            foreach (IGrouping<DateTime, INoahXAction> group in actions.Where(action => action.ActionGroup.Year != 1899).GroupBy(action => action.ActionGroup))
            {
                List<INoahXAction> measurements = group.Where(action => action.DataType.Code != JournalCode).ToList();
                INoahXAction journal = group.FirstOrDefault(action => action.DataType.Code == JournalCode);
                sessions.Add(new NOAHSession(ModuleServer, measurements.ElementAtOrDefault(0), measurements.ElementAtOrDefault(1), journal, moduleId, null));
            }

            return sessions;
        }

        /// <summary>
        /// True when the action was made by another user than the one logged in (or is missing).
        /// </summary>
        protected bool IsCreatedByOtherUser(INoahXAction action)
        {
            return action?.UserInitials != ModuleServer.CurrentUser.Initials;
        }

        /// <summary>
        /// True when the action was made on an earlier day than today.
        /// </summary>
        protected bool IsCreatedAtEarlierDate(INoahXAction action)
        {
            return !DateTime.Now.Date.Equals(action.CreateDate.Date);
        }

        /// <summary>
        /// The ids of the measurement actions a journal refers to; null without objA.
        /// </summary>
        protected int[] GetReferencedActions(INoahXAction objA, INoahXAction objB)
        {
            if (objA == null)
            {
                return null;
            }

            return objB == null ? new[] { objA.ID } : new[] { objA.ID, objB.ID };
        }

        /// <summary>
        /// Writes the journal entry's description into the document as the session's Noah comment.
        /// </summary>
        protected void InjectJournalComment(XmlDocument document, INoahXAction journal)
        {
            if (document?.DocumentElement == null || string.IsNullOrEmpty(journal?.Description))
            {
                return;
            }

            XmlElement session = XmlHelper.SelectSingleNode(document.DocumentElement, "Session");
            XmlElement settings = XmlHelper.SelectSingleNode(session, "Settings") ?? XmlHelper.AddElement(session, "Settings");
            XmlElement comment = XmlHelper.SelectSingleNode(settings, "NoahComment") ?? XmlHelper.AddElement(settings, "NoahComment");
            comment.InnerText = journal.Description;
        }

        /// <summary>
        /// A subclass may replace the document being saved (a debugging aid); nothing here.
        /// </summary>
        protected virtual void TryToLoadTestData(ref XmlDocument XmlDoc)
        {
        }

        /// <summary>
        /// Keeps a copy of a loaded document (module name, Noah action id) in the temporary folder's
        /// Noah folder when that folder exists (a debugging aid).
        /// </summary>
        protected void TryToSaveTestdata(string module, XmlDocument document, INoahXAction action)
        {
            string folder = Path.Combine(Path.GetTempPath(), "NoahModuleData");
            if (document == null || !Directory.Exists(folder))
            {
                return;
            }

            document.Save(Path.Combine(folder, $"{module}-{action?.ID ?? 0}.xml"));
        }
    }
}
