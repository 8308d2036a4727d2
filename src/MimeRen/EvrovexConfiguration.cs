/*
 * Configures a Noah database module and carries the session generators that move ABRIS, ABR and
 * ASSR measurements between sessions and Noah actions. The configuration lists the supported
 * module ids, decides from numeric ModuleID values whether an action belongs to this module, and
 * maps an action's data type to a ModuleId. It hands out either the old SessionsFactory or
 * SessionsFactoryEx, depending on whether a marker file exists. Each generator must set its Noah
 * session filter before it walks the client's sessions. Load reads compressed private XML from
 * action data into a session, and Save writes it back as new actions. A single static logger,
 * built once by the static constructor, is shared with SessionsFactoryEx.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;
using Syrora.HimsaConverters.Core;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.Logic.Tools.IO;
using ZALNERO.Common.XmlTools;
using MimeRen.Extensions;
using MimeRen.NoahDatabase.AudioSession;
using MimeRen.NoahDatabase.ERASession;
using MimeRen.Properties;
using MimeRen.SessionsFactoryEx;

namespace MimeRen
{
    /// <summary>
    /// Contains the configuration for this Noah Database Module.
    /// </summary>
    public class EvrovexConfiguration : IConfiguration
    {
        /// <summary>
        /// Shared by every instance and handed to SessionsFactoryEx; it is assigned only in the
        /// static constructor.
        /// </summary>
        private static readonly SoltaRia.ILogger log;
        /// <summary>
        /// Runs once, before the type is first used, so the logger is ready before any factory is
        /// built.
        /// </summary>
        static EvrovexConfiguration()
        {
            Logging.Logger.LogToConsole = true;
	        // Start is called before the adaptor is created, because the adaptor's constructor
	        // already writes an Info entry.
	        Logging.Logger.Start("MimeRen", 2);
	        log = new LoggerAdaptor();
        }
        /// <summary>
        /// Gets the supported Noah module ids.
        /// </summary>
        /// <value>List of supported moduleIds.</value>
        public ModuleId[] SupportedModules { get; private set; } = { ModuleId.REM, ModuleId.HIT, ModuleId.Audiometer, ModuleId.IMP, ModuleId.DPOAE, ModuleId.ABRIS, ModuleId.VO, ModuleId.TOAE, ModuleId.ASSR, ModuleId.ABR };

        /// <summary>
        /// Determines whether the specified NOAH action is for the module.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>
        ///   <c>true</c> if [is action group used] for the specified action; otherwise, <c>false</c>.
        /// </returns>
        public bool IsActionGroupUsed(INoahXAction action)
        {
            // One module id below the range is accepted explicitly.
            if (action.ModuleID == 1441803)
            {
                return true;
            }
            // This id lies inside the range below, so it has to be excluded before the range test.
            if (action.ModuleID == 1443994)
            {
                return false;
            }

            // Inclusive range. For example, 1441820 gives true, 1441814 gives false, and 1443994
            // never gets here.
            return action.ModuleID >= 1441815 && action.ModuleID <= 1507327;
        }

        /// <summary>
        /// Gets the module ID from NOAH action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>The module id.</returns>
        public ModuleId GetModuleIDFromAction(INoahXAction action)
        {
            // A null action maps to 0, the same value used for unknown data types, so callers
            // cannot tell the two apart.
            if (action == null) return 0;

            switch ((DataType)action.DataType.Code)
            {
                // ERA sessions and reports share one module unless the action carries the ABR
                // module id, the same id that IsActionAnEvrovexABR checks.
                case DataType.ERASession:
                case DataType.ERAReport:
                    if (action.ModuleID == 1441827)
                    {
                        return ModuleId.ABR;
                    }
                    return ModuleId.ABRIS;

                case (DataType)13:
                case (DataType)14:
                    return ModuleId.DPOAE;

                case (DataType)11:
                case (DataType)12:
                    return ModuleId.TEOAE;

                case (DataType)3:
                case (DataType)4:
                    return ModuleId.REM;

                case (DataType)5:
                case (DataType)6:
                    return ModuleId.HIT;

                case (DataType)15:
                case (DataType)16:
                    return ModuleId.IMP;

                // AUD sessions are split by module id: 1441825, the id ASSRSessionGenerator
                // accepts, gives ASSR, 1441827 gives ABR, and any other id gives AUD.
                case DataType.AUDSession:
                    if (action.ModuleID == 1441825) return ModuleId.ASSR;
                    if (action.ModuleID == 1441827) return ModuleId.ABR;

                    return ModuleId.AUD;

                case (DataType)125:
                case (DataType)126:
                    return ModuleId.VO;

                // Any data type not listed, including unknown codes, maps to 0.
                default:
                    return 0;
            }            
        }


        /// <summary>
        /// Gets the sessions factory.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="moduleServer">The module server.</param>
        /// <returns>
        /// A new ISession.
        /// </returns>
        public ISessionsGenerator GetSessionsFactory(ModuleId moduleId, INoahXModuleInterface moduleServer)
        {
            // The marker file picks the old factory. If it is absent, or the check throws,
            // SessionsFactoryEx is used with the shared logger.
            if (UseOldMimeRen())
            {
                SessionsFactory factory = new SessionsFactory(moduleId, moduleServer);
                return factory.Factory;
            }
            else
            {
                SessionsFactoryEx.SessionsFactoryEx factory = new SessionsFactoryEx.SessionsFactoryEx(moduleId, moduleServer, log);
                return factory.Factory;
            }
        }

        /// <summary>
        /// True only when the marker file is present in the debugging folder.
        /// </summary>
        private bool UseOldMimeRen()
        {
            try
            {
                // Any exception from resolving the path or probing the file is swallowed, so a bad
                // settings path falls back to the new factory.
                return (File.Exists(SettingsDictionaryFactory.Instance.DebuggingPath + "useoldmimeren.txt"));
            }
            catch { }
            return false;
        }
    }

    /// <summary>
    /// Adapts Logging.Logger to the SoltaRia.ILogger interface so SessionsFactoryEx can log. Each
    /// message goes both to Trace, prefixed with an arrow, and to a logger named SessionFactory.
    /// </summary>
    class LoggerAdaptor : SoltaRia.ILogger
    {
   
        private readonly Logging.Logger log;
        /// <summary>
        /// Writes a Created entry as soon as it is built, so the logging system must already be
        /// started.
        /// </summary>
        public LoggerAdaptor()
        {
            log = new Logging.Logger("SessionFactory");
            log.Info("Created!");
        }
         
        public void Info(string message)
        {
           System.Diagnostics.Trace.WriteLine("----> " + message);
           log.Info(message);
        }
        public void Warn(string message)
        {
            System.Diagnostics.Trace.WriteLine("----> " + message);
            log.Warn(message);
        }
        /// <summary>
        /// e must not be null, because its Message is read for the Trace line.
        /// </summary>
        public void Error(string message, Exception e)
        {
            System.Diagnostics.Trace.WriteLine("----> " + message + ", Exception: " + e.Message);
            log.Error(message, e);
        }
    }


    /// <summary>
    /// Loads and saves ABRIS sessions stored as ERA session actions. Each save also writes a report
    /// action in the same action group.
    /// </summary>
    class ABRISSessionGenerator : SessionsGenerator
    {
        public ABRISSessionGenerator(INoahXModuleInterface noahModuleServer) : base(noahModuleServer){}

        /// <summary>
        /// Succeeds only for an action from the Titan suite whose compressed private XML is not
        /// empty. Other actions, or an empty read, give false and leave destination untouched.
        /// </summary>
        private bool Load(INoahXAction objA, INoahXAction objB, INoahXAction journal, ISession destination)
        {
            XmlDocument xmlDoc = null;

            INoahXAction elementA = objA;
            INoahXAction elementB = objB;

            try
            {
                if (IsSuiteAction(elementA, HimsaModuleIdentification.IA_TITAN_SUITE))
                {
                    string buffer = "";
                    if (elementA != null)
                    {
                        //-1 means use the variable in Noah, and 0 = read full data
                        if ((buffer = elementA.ReadPrivateXmlFromPublicPartCompress()) != "")
                        {
                            // The journal comment is injected into the XML before the session is
                            // built, so the session sees it.
                            xmlDoc = new XmlDocument();
                            xmlDoc.LoadXml(buffer);

                            InjectJournalComment(xmlDoc, journal);
                            CreateISessionFromRalviNor2(xmlDoc, destination);
                            return true;
                        }
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only the original
                // message text.
                throw new Exception("ABRISSessionGenerator::Extract() failed.\n\n"
                    + ex.Message);
            }

            return false;
        }


        #region ISessionsGenerator Members

        /// <summary>
        /// Returns null when no client is selected. Otherwise it flattens the actions of all
        /// filtered sessions and keeps Titan suite actions of a supported ABRIS data type.
        /// </summary>
        public override List<ISession> CreateSessionList()
        {
            if (ModuleServer.CurrentClient == null)
            {
                return null;
            }

            // The filter must be set before Sessions is enumerated, or the sessions would follow
            // the previous generator's filter.
            SetSessionsFilter();
            List<INoahXAction> actionList = ModuleServer.CurrentClient.Sessions.SelectMany(q => q.Actions).Where(
                action => IsSuiteAction(action, HimsaModuleIdentification.IA_TITAN_SUITE) && IsSupportedDatatype(action, FormatExtModuleIdTypes.ABRIS)
                    ).ToList();

            return GetISessionsFromFilteredNoahActions(actionList, ModuleId.ABRIS);
        }

        /// <summary>
        /// objects must hold at least three entries, in the order A, B and journal. ElementAt
        /// throws when fewer are present.
        /// </summary>
        public override bool Load(IEnumerable<INoahXAction> objects, ISession destination)
        {
            return Load(objects.ElementAt(0), objects.ElementAt(1), objects.ElementAt(2), destination);
        }

        public override void Save(ISession session, DateTime groupId)
        {
            XmlDocument xmlDoc;

            // A null document means nothing is saved and no exception is raised.
            xmlDoc = CreateRalviNor2FromISession(ModuleId.ABRIS, session);

            var dataStream = new MemoryStream();
            var dataBwriter = new BinaryWriter(dataStream);

            if (xmlDoc != null)
            {
                // The ERA blob is written first, and the same writer is then passed on for the
                // compressed private XML.
                dataBwriter.BaseStream.Position = 0;
                var generalSession = new ERASession100_0();
                generalSession.LoadFromXML(xmlDoc);
                generalSession.WriteToBlob(dataBwriter);

                // False when the data does not fit. That case ends in NoAvailableSpaceException,
                // and no action is saved.
                if (WritePrivateXmlToPublicPartCompress(xmlDoc, ref dataBwriter))
                {
                    //Create normal ABRIS action
                    INoahXAction action = ModuleServer.CreateAction();

                    // Format 100 with FormatExt 0 matches the ERASession filter in
                    // SetSessionsFilter, so the saved action is found again.
                    action.Description = Resources.textABRISActionDescription;
                    action.DataType.Code = (short)DataType.ERASession;
                    action.DataType.Format = 100;
                    action.DataType.FormatExt = 0;
                    action.PublicData = StreamTools.GetBuffer(dataStream);
                    action.ActionGroup = groupId;
                    
                    SaveActionToNoah(action);


                    //Create report action
                    INoahXAction reportAction = ReportActionFactory.CreateReportAction(xmlDoc, groupId, FormatExtModuleIdTypes.ABRIS, ModuleServer);

                    // The report is saved after the main action and shares its groupId, which ties
                    // the two actions together.
                    SaveActionToNoah(reportAction);


                }
                else
                {
                    throw new NoAvailableSpaceException("ABRIS, too much data for your Noah version. Please upgrade to atleast version 3.6.1");
                }
            }
        }

        /// <summary>
        /// objA must not be null, because its ActionGroup is read whenever a new report is created.
        /// </summary>
        public override void Update(INoahXAction objA, INoahXAction objB, INoahXAction journal, ISession source)
        {
            XmlDocument xmlDoc = CreateRalviNor2FromISession(ModuleId.ABRIS, source);

            // A null document, or one with empty XML, ends the update with no change.
            if (string.IsNullOrEmpty(xmlDoc?.InnerXml))
            {
                return;
            }


            // A new report is created when there is no journal, or when the existing journal came
            // from another user or an earlier date. Otherwise the current journal is updated in
            // place.
            if (journal == null 
                || IsCreatedByOtherUser(journal)
                || IsCreatedAtEarlierDate(journal))
            {
                INoahXAction reportAction = ReportActionFactory.CreateReportAction(xmlDoc, objA.ActionGroup, FormatExtModuleIdTypes.ABRIS, ModuleServer);

                // The new report references the measurement actions, so it stays linked to them.
                reportAction.ReferencedActions = GetReferencedActions(objA, objB);

                SaveActionToNoah(reportAction);
            }
            else
            {
                ReportActionFactory.UpdateReport(journal, xmlDoc);
            }
        }

        protected override void SetSessionsFilter()
        {
            // Reset drops data types left by any earlier filter before this generator's three
            // types are added.
            ModuleServer.CurrentClient.Sessions.Filter.Reset();
            var dataTypes = ModuleServer.CreateDataTypes(DataType.ERASession, 100);
            var dataTypesReport = ModuleServer.CreateDataTypes(DataType.ERAReport, 100);
            var dataTypesSuite = ModuleServer.CreateDataTypes(DataType.TitanSuiteData, 0);
            
            ModuleServer.CurrentClient.Sessions.Filter.DataTypes.AddRange(dataTypes);
            ModuleServer.CurrentClient.Sessions.Filter.DataTypes.AddRange(dataTypesReport);
            ModuleServer.CurrentClient.Sessions.Filter.DataTypes.AddRange(dataTypesSuite);
        }

        #endregion
    }

    /// <summary>
    /// Stores ABR measurements as two actions, one per ear, that share an action group, and joins
    /// them again on load.
    /// </summary>
    class ABRSessionGenerator : SessionsGenerator
    {
        public ABRSessionGenerator(INoahXModuleInterface noahModuleServer) : base(noahModuleServer){}

        /// <summary>
        /// Only the single module id 1441827 counts as ABR.
        /// </summary>
        private bool IsActionAnEvrovexABR(INoahXAction action)
        {
            return (action.ModuleID == 1441827);
        }

        /// <summary>
        /// Split the XML from a passed XmlDocument in two XmlDocuments that contains the Right and Left.
        /// </summary>
        /// <param name="source">Source XmlDocument argument that have to be splitted.</param>
        /// <param name="destinationLeft">Reference to the destination XmlDocument argument which will contain the XML with the Left measurement.</param>
        /// <param name="destinationRight">Reference to the destination XmlDocument argument which will contain the XML with the Right measurement.</param>
        /// <returns>True if no errors are occured during the process. Otherwise false.</returns>
        private bool SplitXMLinRightAndLeft(XmlDocument source, ref XmlDocument destinationLeft, ref XmlDocument destinationRight)
        {
            // On failure the method returns false and either output may already be partly filled,
            // so callers must not rely on them.
            try
            {
                if (destinationLeft == null) destinationLeft = new XmlDocument();
                if (destinationRight == null) destinationRight = new XmlDocument();

                //A copy op the source (wish there was a cleaner way to do this)
                destinationLeft.LoadXml(source.InnerXml);
                // LoadXml replaces whatever the passed documents held, so the source itself is
                // never changed. Each output starts as a full copy.
                destinationRight.LoadXml(source.InnerXml);


                //find the "right" elements in the left XML and remove them 
                XmlNodeList nodes = XmlHelper.SelectNodes(destinationLeft.DocumentElement, "Session/Test/Data/RecordedData/Measured[ns:EarSide='Right']");
                // Removes Right measurements from the left copy. For example, Measured L1, R1 and
                // L2 leave L1 and L2 here and only R1 in the right copy. A Measured node with
                // neither side stays in both copies.
                foreach (XmlNode node in nodes)
                {
                    node.ParentNode.RemoveChild(node);
                }

                //find the "left" elements in the right XML and remove them too
                nodes = XmlHelper.SelectNodes(destinationRight.DocumentElement, "Session/Test/Data/RecordedData/Measured[ns:EarSide='Left']");
                foreach (XmlNode node in nodes)
                {
                    node.ParentNode.RemoveChild(node);
                }

                return true;
            }
            catch (Exception){}
            return false;
        }

        /// <summary>
        /// Merges the XML from the left and right XML blob into one single Xml Document.
        /// </summary>
        /// <param name="sourceLeft">XmlDocument with the left measurement.</param>
        /// <param name="sourceRight">XmlDocument with the right measurement.</param>
        /// <param name="destination">Returned System.Xml.XmlDocument with the merged left and right records.</param>
        private bool MergeXMLfromRightAndLeft(XmlDocument sourceLeft, XmlDocument sourceRight, ref XmlDocument destination)
        {

            // Any exception gives false with an empty destination.
            try
            {
                // destination aliases sourceLeft, so the left document is changed in place rather
                // than copied.
                destination = sourceLeft;

                XmlNodeList dest_nodes = XmlHelper.SelectNodes(destination.DocumentElement, "Session/Test/Data/RecordedData");

                XmlNodeList nodes = XmlHelper.SelectNodes(sourceRight.DocumentElement, "Session/Test/Data/RecordedData");

                // The RecordedData lists are paired by position, so their counts must be equal.
                if (dest_nodes.Count != nodes.Count)
                {
                    destination = new XmlDocument();
                    return false;
                }

                for (int idx = 0; idx < dest_nodes.Count; idx++)
                {
                    // Measured nodes of the right document are found under the matching
                    // RecordedData of the left one.
                    XmlNodeList elements = XmlHelper.SelectNodes((XmlElement)nodes[idx], "Measured");
                                        
                    foreach (XmlNode node in elements)
                    {
                        // ImportNode with deep true is needed because a node from another document
                        // cannot be inserted directly.
                        XmlNode importedNode = destination.ImportNode(node, true);
                        // Every node goes right after the first child, so several right nodes R1
                        // and R2 end up as first, R2, R1. With no children, FirstChild is null,
                        // and InsertAfter then inserts at the start.
                        dest_nodes[idx].InsertAfter(importedNode, dest_nodes[idx].FirstChild);
                    }
                }

                return true;
            }
            catch (Exception)
            {
                destination = new XmlDocument();
                return false;
            }
        }

        #region ISessionsGenerator Members

        /// <summary>
        /// Returns null both when no client is selected and when no session is found, never an
        /// empty list.
        /// </summary>
        public override List<ISession> CreateSessionList()
        {
            if (ModuleServer.CurrentClient == null) return null;

            List<ISession> outputList = new List<ISession>();
            List<INoahXAction> actionList = new List<INoahXAction>();

            SetSessionsFilter();
            // Pairing happens only inside one Noah session, because the working list is cleared
            // for each session.
            foreach (INoahXSession session in ModuleServer.CurrentClient.Sessions)
            {
                actionList.Clear();

                foreach (INoahXAction action in session.Actions)
                {
                    actionList.Add(action);
                }

                while(actionList.Count > 0)
                {
                    INoahXAction actionA = actionList[0];

                    // An action whose group date has the year 1899 is never paired and always
                    // becomes a single-action session.
                    if (actionA.ActionGroup.Year != 1899)
                    {
                        //Search for double, actionGroups => loaded from ST_Measurement
                        foreach (INoahXAction actionB in actionList)
                            if (!ReferenceEquals(actionA, actionB) && (actionB.ActionGroup == actionA.ActionGroup))
                            {
                                outputList.Add(new NOAHSession(ModuleServer, actionA, actionB, ModuleId.ABR, null));

                                actionList.Remove(actionA);
                                actionList.Remove(actionB);

                                actionA = null;
                                // The break is required: the list was just changed, so going on
                                // with the foreach over it would throw.
                                break;
                            }
                    }

                    // An action that found no partner becomes a session of its own, with no second
                    // action.
                    if (actionA != null)
                    {
                        outputList.Add(new NOAHSession(ModuleServer, actionA, null, ModuleId.ABR, null));
                        actionList.Remove(actionA);
                        actionA = null;
                    }                   
                }
            }

            if (outputList.Count == 0) 
                return null;

            return outputList;
        }

        /// <summary>
        /// objects must hold at least two entries. The second may be null when only one ear was
        /// recorded.
        /// </summary>
        public override bool Load(IEnumerable<INoahXAction> objects, ISession destination)
        {
            XmlDocument xmlDoc = null;
            XmlDocument xmlDoc1 = null;
            XmlDocument xmlDoc2 = null;
            INoahXAction element1 = objects.ElementAt(0);
            INoahXAction element2 = objects.ElementAt(1);

            try
            {
                // Both actions must carry the ABR module id, or the second must be absent. A null
                // first action throws inside the check and ends in the catch, which returns false.
                if (IsActionAnEvrovexABR(element1) && (element2 == null || IsActionAnEvrovexABR(element2)))
                {

                    if (element1 != null)
                    {
                        var buffer1 = "";
                        xmlDoc1 = new XmlDocument();

                        //-1 means use the variable in Noah, and 0 = read full data
                        if ((buffer1 = element1.ReadPrivateXmlFromPublicPartCompress()) != "")
                        {
                            // An empty read leaves xmlDoc1 as an empty document that is not null.
                            xmlDoc1.LoadXml(buffer1);
                        }
                    }
                    


                    if (element2 != null)
                    {
                        var buffer2 = "";
                        xmlDoc2 = new XmlDocument();
                        //-1 means use the variable in Noah, and 0 = read full data
                        if ((buffer2 = element2.ReadPrivateXmlFromPublicPartCompress()) != "")
                        {
                            xmlDoc2.LoadXml(buffer2);
                        }
                    }

                    // Both documents exist whenever both actions exist, even if one read returned
                    // empty XML. A failed merge passes null to CreateISessionFromRalviNor2.
                    if (xmlDoc1 != null && xmlDoc2 != null)
                    {

                        XmlDocument joinedDoc = null;
                        // On a failed merge newXmlDoc is null.
                        XmlDocument newXmlDoc = MergeXMLfromRightAndLeft(xmlDoc1, xmlDoc2, ref joinedDoc) ? joinedDoc : null;
                        CreateISessionFromRalviNor2(newXmlDoc, destination);
                        return true;

                    }
                    // Only one ear is present, so its document is used as it is.
                    CreateISessionFromRalviNor2(xmlDoc1, destination);
                    return true;

                }
            }
            catch (Exception)
            {
                // Any exception during reading, merging or session building gives false.
                return false;
            }


            // Reached when the first action is not ABR, or the second is neither null nor ABR.
            // xmlDoc is still null here.
            CreateISessionFromRalviNor2(xmlDoc, destination);
            return true;
        }

        public override void Save(ISession session, DateTime groupId)
        {
            XmlDocument xmlDoc;
            XmlDocument rightXmlDoc = null;
            XmlDocument leftXmlDoc = null;


            // Builds the full two-ear XML, which is then split so each ear gets its own action.
            xmlDoc = CreateRalviNor2FromISession(ModuleId.ABR, session);


          

            //filenames will automagically contain either L / R

            var dataStream = new MemoryStream();
            var dataBwriter = new BinaryWriter(dataStream);

            // On a failed split both documents are set to null, and both ears are skipped.
            if (!SplitXMLinRightAndLeft(xmlDoc, ref leftXmlDoc, ref rightXmlDoc))
            {
                // Whenever the split succeeds, both documents are non-null even if one has no
                // Measured nodes left, so both ear actions are written.
                leftXmlDoc = null;
                rightXmlDoc = null;
            }

            //Session contains left data
            if (leftXmlDoc != null)
            {
                // The stream is still new at this point, so the left blob starts at offset 0.
                dataBwriter.BaseStream.Position = 0;
                
                //-1 means use the variable in Noah, and 0 = write full data
                if (WritePrivateXmlToPublicPartCompress(leftXmlDoc, ref dataBwriter))
                {
                    // Left and right actions share groupId, and CreateSessionList relies on that
                    // to pair them again.
                    INoahXAction leftAction = ModuleServer.CreateAction();
                    leftAction.Description = session.Name;
                    leftAction.DataType.Code = (int)DataType.ABRLeftSession;
                    leftAction.DataType.Format = 100;
                    leftAction.DataType.FormatExt = 1;
                    leftAction.PublicData = StreamTools.GetBuffer(dataStream);
                    leftAction.ActionGroup = groupId;
                    
                    // A failed add is passed on to the caller.
                    try
                    {
                        // The action is added straight to the current session rather than through
                        // SaveActionToNoah.
                        ModuleServer.CurrentSession.Actions.Add(leftAction);
                    }
                    catch (Exception){ throw; }
                }
                else
                {
                    throw new NoAvailableSpaceException("ABR (left measurements), too much data for your Noah version.\nPlease upgrade to atleast version 3.6.1");
                }
            }

            //Session contain right ear
            if (rightXmlDoc != null)
            {
                // The stream is truncated before the right ear is written, so the right action's
                // data holds no bytes from the left ear.
                dataStream.SetLength(0);    //Clear stream
                //Reset the stream writer pointer
                dataBwriter.BaseStream.Position = 0;

                //-1 means use the variable in Noah, and 0 = write full blob
                if (WritePrivateXmlToPublicPartCompress(rightXmlDoc, ref dataBwriter))
                {
                    INoahXAction rightAction = ModuleServer.CreateAction();
                    rightAction.Description = session.Name;
                    rightAction.DataType.Code = (short)DataType.ABRRightSession;
                    rightAction.DataType.Format = 100;
                    rightAction.DataType.FormatExt = 1;
                    rightAction.PublicData = StreamTools.GetBuffer(dataStream);
                    rightAction.ActionGroup = groupId;

                    try
                    {
                        ModuleServer.CurrentSession.Actions.Add(rightAction);
                    }
                    catch (Exception){ throw; }
                }
                else
                {
                    throw new NoAvailableSpaceException("ABR (right measurements), too much data for your Noah version.\nPlease upgrade to atleast version 3.6.1");
                }

            }
        }
     
        /// <summary>
        /// Only the left and right ABR data types at format 100 are shown, which matches the
        /// actions Save writes.
        /// </summary>
        protected override void SetSessionsFilter()
        {
            ModuleServer.CurrentClient.Sessions.Filter.Reset();
            var dataTypesLeft = ModuleServer.CreateDataTypes(DataType.ABRLeftSession, 100);
            var dataTypesRight = ModuleServer.CreateDataTypes(DataType.ABRRightSession, 100);
            ModuleServer.CurrentClient.Sessions.Filter.DataTypes.AddRange(dataTypesLeft);
            ModuleServer.CurrentClient.Sessions.Filter.DataTypes.AddRange(dataTypesRight);
        }



        #endregion
    }
        /// <summary>
        /// Groups actions by an effective date, which is the action group date or, when that is
        /// unset, the creation date.
        /// </summary>
        internal static class ActionTools {
        private static DateTime ValidActionDate(this INoahXAction action) {
            var minDateTime = DateTime.MinValue;
            // An ActionGroup equal to DateTime.MinValue counts as unset, and CreateDate is used in
            // its place.
            return minDateTime.Equals(action.ActionGroup) ? action.CreateDate : action.ActionGroup;
        }

        /// <summary>
        /// Groups come out in the order each date first appears. For example, A(d1, code 5), B(no
        /// group, created d2) and C(d1, code 3) give [[C, A], [B]].
        /// </summary>
        internal static IEnumerable<IEnumerable<INoahXAction>> GroupActions(IEnumerable<INoahXAction> actions) {
            var tmpActionList = new List<IEnumerable<INoahXAction>>();
            // Distinct compares DateTime values by ticks, so two actions join a group only when
            // their dates match exactly.
            var lstDates = actions.Select(x => x.ValidActionDate()).Distinct().ToList();

            foreach (var actionGroupDate in lstDates) {
                //Create actiongroup								
                if (actionGroupDate.Year != 1899) {
                    // actions is enumerated again for each date, so a lazy source is evaluated
                    // once per distinct date.
                    var existingDataType = actions.Where(d => d.ValidActionDate().Equals(actionGroupDate)).OrderBy(d => d.DataType.Code).ToList();

                    // Dates with the year 1899 produce no group, so their actions are dropped from
                    // the result.
                    tmpActionList.Add(existingDataType);
                }

            }
            return tmpActionList;

        }

    }

    /// <summary>
    /// Loads and saves ASSR sessions stored as AUD session actions with format 200.
    /// </summary>
    class ASSRSessionGenerator : SessionsGenerator
    {
        public ASSRSessionGenerator(INoahXModuleInterface noahModuleServer) : base(noahModuleServer){}

        /// <summary>
        /// Tags the XML with the id of the Noah module that wrote the action, so NoahModuleID must
        /// already be set.
        /// </summary>
        private void AddAlienModuleID(XmlDocument xml)
        {
            // Uses the existing Session/Module element if there is one, and otherwise adds a
            // Module element under Session.
            XmlElement e = XmlHelper.SelectSingleNode(xml.DocumentElement, "Session/Module") as XmlElement;
            if ((e == null))
            {
                e = XmlHelper.SelectSingleNode(xml.DocumentElement, "Session") as XmlElement;
                if ((e != null))
                {
                    e = XmlHelper.AddElement(e, "Module");
                }
            }
            // When there is no Session element at all, the document is left unchanged.
            if ((e != null))
            {
                e.SetAttribute("Version", "1.0.0");
                e.SetAttribute("AlienModuleID", Convert.ToString(NoahModuleID));
            }
        }

        /// <summary>
        /// Matches only the single module id 1441810.
        /// </summary>
        private bool IsActionAnEvrovexOldASSR(INoahXAction action)
        {
            return (action.ModuleID == 1441810);
        }

        /// <summary>
        /// Matches only the single module id 1441825, the same value GetModuleIDFromAction uses to
        /// select ASSR.
        /// </summary>
        private bool IsActionAnEvrovexASSR(INoahXAction action)
        {
            return (action.ModuleID == 1441825);
        }
        
        private bool IsASSRData(INoahXAction action)
        {
            return (action.DataType.Code == (short)DataType.AUDSession);
        }
        #region ISessionsGenerator Members

        /// <summary>
        /// Each ASSR action becomes its own session, with no pairing. Returns null when no client
        /// is selected or nothing matches.
        /// </summary>
        public override List<ISession> CreateSessionList()
        {
            if (ModuleServer.CurrentClient == null)
                return null;

            List<ISession> outputList = new List<ISession>();

            // Sets the AUD filter before Sessions is enumerated.
            SetSessionsFilter();
            foreach (INoahXSession session in ModuleServer.CurrentClient.Sessions)
            {
                foreach (INoahXAction action in session.Actions)
                {
                    if (IsActionAnEvrovexASSR(action))
                        outputList.Add(new NOAHSession(ModuleServer, action, null, ModuleId.ASSR, null));
                }
            }
            
            if (outputList.Count == 0)
                return null;

            return outputList;
        }

        /// <summary>
        /// objects must hold at least two entries. Only the first is read as data.
        /// </summary>
        public override bool Load(IEnumerable<INoahXAction> objects, ISession destination)
        {
            INoahXAction objA = objects.ElementAt(0);
            INoahXAction objB = objects.ElementAt(1);
            // NoahModuleID must be set before AddAlienModuleID reads it. A null objA gives 0 and
            // fails the ASSR check, but IsActionAnEvrovexASSR dereferences objA first.
            NoahModuleID = objA != null ? objA.ModuleID : 0;
            //Load the assr.
            if (IsActionAnEvrovexASSR(objA))
            {
                var xmlDoc = new XmlDocument();
                // The same 36128 value is used when writing in Save, so reads and writes agree.
                var buffer = objA.ReadPrivateXmlFromPublicPartCompress(36128);
                
                // An empty or invalid buffer makes LoadXml throw. Nothing here catches it, so the
                // exception reaches the caller.
                xmlDoc.LoadXml(buffer);
                AddAlienModuleID(xmlDoc);
                CreateISessionFromRalviNor2(xmlDoc, destination);

                // Runs after the session is built, on the document that already carries the
                // AlienModuleID.
                TryToSaveTestdata("ASSR", xmlDoc, objA);
                return true;
            }
            // Non-ASSR actions give false, and the session is left untouched.
            return false;
        }

        public override void Save(ISession session, DateTime groupId)
        {
            XmlDocument xmlDoc = CreateRalviNor2FromISession(ModuleId.ASSR, session);

            var audioSession = new AudioSession();
            // InsertAsCups is static, so setting it here changes every AudioSession, and it must
            // be set before LoadFromXML.
            AudioSession.InsertAsCups = false;
            audioSession.LoadFromXML(xmlDoc);

            var dataStream = new MemoryStream();
            var dataBwriter = new BinaryWriter(dataStream);
            // The audio blob is written first, and the same writer is then passed on for the
            // compressed XML.
            audioSession.WriteToBlob(dataBwriter);


            // False when the data does not fit, which leads to NoAvailableSpaceException.
            if (WritePrivateXmlToPublicPartCompress(xmlDoc, ref dataBwriter, 36128))
            {
                INoahXAction action = ModuleServer.CreateAction();

                action.Description = Resources.testASSRActionDescription;
                action.DataType.Code = (short)DataType.AUDSession;
                // Format 200 and FormatExt 3 are what this save writes. The filter asks for format
                // 200 with ext 0.
                action.DataType.Format = 200;
                action.DataType.FormatExt = 3;
                action.PublicData = StreamTools.GetBuffer(dataStream);
                action.ActionGroup = groupId;

                try
                {
                    ModuleServer.CurrentSession.Actions.Add(action);
                }
                catch (Exception ee){
                    // The failure is logged to Trace and then rethrown, so the caller still sees
                    // it.
                    System.Diagnostics.Trace.WriteLine("AUD, Error adding Action:_" + ee.Message);
                    throw;
                }
            }
            else
            {
                throw new NoAvailableSpaceException("AUD, too much data for your Noah version. Please upgrade to atleast version 3.6.1");
            }
        }

        protected override void SetSessionsFilter()
        {
            // The data type is created before the reset. Only the reset filter is changed, so this
            // order still leaves just the AUD type in the filter.
            var dataTypes = ModuleServer.CreateDataType((short)DataType.AUDSession, 200, 0);
            ModuleServer.CurrentClient.Sessions.Filter.Reset();
            ModuleServer.CurrentClient.Sessions.Filter.DataTypes.Add(dataTypes);
        }

        #endregion
    }
}
