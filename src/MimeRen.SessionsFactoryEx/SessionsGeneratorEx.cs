/*
 * Links one measurement module's sessions to the Noah database through an INoahConverter, which
 * translates between Noah actions and a session XML document. Loading turns Noah actions into
 * ActionDTOs, lets the converter import them into XML, and fills an ISession from that XML. Saving
 * goes the other way: it builds the XML from an ISession, exports it to ActionDTOs and adds each
 * one as a new action in the current Noah session. Update writes or refreshes a journal report
 * tied to a measurement, and Remove deletes the actions that share a measurement's action group.
 * Subclasses only supply the module id and format extension that decide which sessions and reports
 * are theirs. Most failures are logged and swallowed, so callers get empty results or false
 * instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;
using SoltaRia;
using SoltaRia.DataTransferObjects;
using SoltaRia.Dto;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.Data.DataConverter;
using ZALNERO.Common.XmlTools;
using MimeRen.SessionsFactoryEx.EnumEx;
using MimeRen.SessionsFactoryEx.Helpers;

namespace MimeRen.SessionsFactoryEx
{
	/// <summary>
	/// Every log line is prefixed with GetModuleId(), so output from different modules can be told
	/// apart.
	/// </summary>
	internal abstract class SessionsGeneratorEx : ISessionsGenerator
	{
		/// <summary>
		/// Source of the current user, client, session and new actions; all reads from and writes
		/// to Noah go through it.
		/// </summary>
		protected readonly INoahXModuleInterface moduleServer;

		/// <summary>
		/// Translates between ActionDTOs and session XML in both directions and groups client
		/// actions into sessions.
		/// </summary>
		protected readonly INoahConverter converter;

		protected readonly ILogger log;

		protected abstract SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId();

		protected abstract FormatExtModuleIdTypes GetFormatExtModuleId();

		protected SessionsGeneratorEx(INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
		{
			log = logger;
			this.converter = converter;
			moduleServer = noahModuleInterface;
		}

		/// <summary>
		/// Builds the reference list for a new journal. Two measurements give [objA.ID, objB.ID],
		/// only objA gives [objA.ID], and a null objA gives null even when objB is set.
		/// </summary>
		private static int[] GetReferencedActions(INoahXAction objA, INoahXAction objB)
		{
			if (objA != null && objB != null)
			{
				return new int[2] { objA.ID, objB.ID };
			}
			if (objA != null)
			{
				return new int[1] { objA.ID };
			}
			return null;
		}

		private bool IsCreatedByOtherUser(INoahXAction action)
		{
			return action?.UserInitials != moduleServer.CurrentUser.Initials;
		}

		/// <summary>
		/// Compares local calendar days and ignores the time. A journal created yesterday at 23:50
		/// counts as earlier; one created today at 00:05 does not.
		/// </summary>
		private bool IsCreatedAtEarlierDate(INoahXAction action)
		{
			return !DateTime.Now.Date.Equals(action.CreateDate.Date);
		}

		/// <summary>
		/// Fills a fresh Noah action from the DTO and adds it to the current session. A failure is
		/// logged and does not stop the caller's loop over the other actions.
		/// </summary>
		private void TrySaveToNoah(ActionDTO action)
		{
			try
			{
				moduleServer.CurrentSession.Actions.Add(action.SwitchDomain(moduleServer.CreateAction()));
				log.Info($"{GetModuleId()}: Action ({action.ToLogInfo()}) was added to Noah.");
			}
			catch (Exception ex)
			{
				log.Error($"{GetModuleId()}: Failed to save action to Noah ({action.ToLogInfo()})", ex);
			}
		}

		/// <summary>
		/// Adds an already-built Noah action; Update uses this after setting the group and
		/// references itself.
		/// </summary>
		private void TrySaveToNoah(INoahXAction action)
		{
			try
			{
				moduleServer.CurrentSession.Actions.Add(action);
				log.Info($"{GetModuleId()}: Action ({action.ToLogInfo()}) was added to Noah.");
			}
			catch (Exception ex)
			{
				log.Error($"{GetModuleId()}: Failed to save action to Noah ({action.ToLogInfo()})", ex);
			}
		}

		/// <summary>
		/// Null entries are dropped and a null list becomes empty, so the converter always gets a
		/// sequence. The converter imports the DTOs into a session whose Data is UTF-8 XML, which
		/// is parsed and written into destination. Any exception along the way is logged and turns
		/// into false.
		/// </summary>
		private bool TryLoad(IEnumerable<INoahXAction> actions, ISession destination)
		{
			try
			{
				IEnumerable<INoahXAction> loadedActions = actions?.Where((INoahXAction action) => action != null);
				if (loadedActions == null)
				{
					loadedActions = new List<INoahXAction>();
				}
				IEnumerable<ActionDTO> actionDtos = loadedActions.SwitchDomain(NoahActionConverter);
				SessionDTOv2 sessionDto = converter.Import(actionDtos);
				string xml = System.Text.Encoding.UTF8.GetString(sessionDto.Data);
				XmlDocument document = new XmlDocument();
				document.LoadXml(xml);
				CreateISessionFromRalviNor2(document, destination);
				log.Info($"{GetModuleId()}: Session loaded from {loadedActions.Count()} actions.");
			}
			catch (Exception ex)
			{
				log.Error($"{GetModuleId()}: Failed to load session from Noah", ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sets the schema version written into the XML header for each module. TEOAE, TEOAEplus
		/// and AS_TEOAE give "2", AS_TEOAEplus gives "3", and any module not listed, such as VO,
		/// gives "1".
		/// </summary>
		private string XmlVersion(SELDAVEX.Common.DatabaseInterface.ModuleId moduleId)
		{
			return moduleId switch
			{
				SELDAVEX.Common.DatabaseInterface.ModuleId.PTA => "", 
				SELDAVEX.Common.DatabaseInterface.ModuleId.TEOAE => "2", 
				SELDAVEX.Common.DatabaseInterface.ModuleId.TEOAEplus => "2", 
				SELDAVEX.Common.DatabaseInterface.ModuleId.AS_TEOAE => "2", 
				SELDAVEX.Common.DatabaseInterface.ModuleId.AS_TEOAEplus => "3", 
				_ => "1", 
			};
		}

		/// <summary>
		/// Builds the session XML and lets TryToLoadTestData replace or extend it through the ref
		/// parameter. It then wraps the XML as a new session with a fresh GUID and the given action
		/// group and asks the converter to export actions. A null export or any exception yields an
		/// empty list, so Save then writes nothing.
		/// </summary>
		private IEnumerable<ActionDTO> ConvertSessionToActionDtos(ISession session, DateTime actionGroup)
		{
			try
			{
				XmlDocument ralviNor = CreateRalviNor2FromISession(GetModuleId(), session);
				TryToLoadTestData(ref ralviNor);
				SessionDTOv2 sessionDto = new SessionDTOv2(Guid.NewGuid(), actionGroup, GetModuleId().SwitchDomain(), ralviNor.ToBytes(), null, null);
				return converter.Export(sessionDto) ?? new List<ActionDTO>();
			}
			catch (Exception ex)
			{
				log.Error($"{GetModuleId()}: Failed to convert session to Noah actions.", ex);
			}
			return new List<ActionDTO>();
		}

		/// <summary>
		/// A null session means no session holds the actions, so nothing is removed. A failed
		/// removal is logged and the caller goes on to the next id.
		/// </summary>
		private void TryRemove(INoahXSession session, int id)
		{
			if (session == null)
			{
				return;
			}
			try
			{
				session.Actions.Remove(id);
				log.Info($"{GetModuleId()}: Action (id={id}) was deleted.");
			}
			catch (Exception ex)
			{
				log.Error($"{GetModuleId()}: Failed to delete an action", ex);
			}
		}

		/// <summary>
		/// Collects the ids of actions, across all sessions of the current client, whose
		/// ActionGroup equals the given value. With no client or no sessions the result is empty.
		/// </summary>
		private IEnumerable<int> GetActionIdsMatching(DateTime actionGroup)
		{
			if (moduleServer?.CurrentClient?.Sessions == null)
			{
				return new List<int>();
			}
			moduleServer.CurrentClient?.Sessions?.Filter?.Reset();
			List<INoahXAction> matchingActions = moduleServer.CurrentClient?.Sessions?.SelectMany((INoahXSession session) => from action in session.Actions
				where action.ActionGroup == actionGroup
				select action).ToList();
			return matchingActions?.Select((INoahXAction action) => action.ID).ToList() ?? new List<int>();
		}

		/// <summary>
		/// Runs every client action through the converter, which groups the actions into sessions
		/// and reports each group's action GUIDs. Each group is matched back to its Noah actions by
		/// ActionGuid. A group is kept only when its main category is this module's, and it is then
		/// wrapped in a NOAHSession. Any exception gives an empty list.
		/// </summary>
		private List<ISession> CreateSessionListInternal()
		{
			try
			{
				moduleServer.CurrentClient?.Sessions?.Filter?.Reset();
				List<INoahXAction> clientActions = moduleServer.CurrentClient?.Sessions?.SelectMany((INoahXSession session) => session.Actions).ToList();
				IEnumerable<(SessionDTOv2, IEnumerable<Guid>)> groupedSessions = converter.Sessions(clientActions.SwitchDomain(NoahActionConverter));
				List<(SessionDTOv2, IEnumerable<INoahXAction>)> moduleSessions = new List<(SessionDTOv2, IEnumerable<INoahXAction>)>();
				foreach (var (sessionDto, group) in groupedSessions)
				{
					IEnumerable<INoahXAction> groupActions = clientActions.Where((INoahXAction action) => group.Any((Guid guid) => guid.Equals(action.ActionGuid)));
					(SessionDTOv2, IEnumerable<INoahXAction>) tuple = (sessionDto, groupActions);
					if (tuple.Item1.MainCategory == GetModuleId().SwitchDomain())
					{
						moduleSessions.Add(tuple);
					}
				}
				List<ISession> sessions = new List<ISession>();
				foreach (var (sessionDto, sessionActions) in moduleSessions)
				{
					sessions.Add(new NOAHSession(moduleServer, sessionActions, GetModuleId(), null));
				}
				log.Info($"{GetModuleId()}: ISessionGenerator - CreateSessionList called {sessions?.Count} sessions found.");
				return sessions;
			}
			catch (Exception ex)
			{
				log.Error($"{GetModuleId()}: ISessionGenerator - CreateSessionList failed.", ex);
				return new List<ISession>();
			}
		}

		/// <summary>
		/// Names the target from Session/ProtocolName only when SessionTool.Convert reports
		/// success. A null document leaves the target untouched.
		/// </summary>
		protected void CreateISessionFromRalviNor2(XmlDocument document, ISession target)
		{
			if (document != null && SessionTool.Convert(document, target))
			{
				target.Name = XmlHelper.ReadValue(document.DocumentElement, "Session/ProtocolName", "");
			}
		}

		/// <summary>
		/// Errors are logged and rethrown, so a partly built document is never returned.
		/// </summary>
		protected XmlDocument CreateRalviNor2FromISession(SELDAVEX.Common.DatabaseInterface.ModuleId moduleId, ISession session)
		{
			string formatVersion = XmlVersion(moduleId);
			string platform = "";
			string firmwareVersion = "";
			string name = session.Name;
			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				// The root is SaData with a schema named after the module. For example, TEOAE
				// gives TEOAEData.xsd with version "2".
				xmlDocument = XmlHelper.CreateDocument("SaData", $"{moduleId}Data.xsd", formatVersion);
				XmlElement sessionElement = XmlHelper.AddElement(xmlDocument.DocumentElement, "Session");
				XmlElement platformElement = XmlHelper.AddElement(sessionElement, "Platform");
				platformElement.InnerText = platform;
				platformElement.SetAttribute("FirmwareVersion", firmwareVersion);
				XmlHelper.AddElement(sessionElement, "ProtocolName", name);
				// Called before Settings is read, so whatever it embeds ends up in the Settings
				// element.
				session.EmbedMetaDataInProtocolSettings();
				if (session.Protocol.Settings != null && session.Protocol.Settings.Length != 0)
				{
					XmlDocument settingsDocument = new XmlDocument();
					StreamReader settingsReader = new StreamReader(new MemoryStream(session.Protocol.Settings));
					settingsDocument.LoadXml(settingsReader.ReadToEnd());
					XmlElement settingsElement = XmlHelper.AddElement(sessionElement, "Settings");
					// Only the children of the settings root are copied; the root element itself
					// is replaced by Settings.
					settingsElement.InnerXml = settingsDocument.DocumentElement.InnerXml;
				}
				foreach (ITest test in session.Tests)
				{
					// Tests without data are left out of the document entirely.
					if (test.Data == null)
					{
						continue;
					}
					XmlDocument testDocument = new XmlDocument();
					StreamReader testReader = new StreamReader(new MemoryStream(test.Data));
					testDocument.LoadXml(testReader.ReadToEnd());
					XmlElement testElement = XmlHelper.AddElement(sessionElement, "Test");
					testElement.InnerXml = testDocument.DocumentElement.InnerXml;
					XmlElement testNameElement = XmlHelper.SelectSingleNode(testElement, "TestName");
					// Missing elements are created in a fixed namespace. Because both are
					// prepended, when TestName and ITestItems are both missing the element starts
					// with ITestItems, then TestName, then the copied test content.
					if (testNameElement == null)
					{
						testNameElement = xmlDocument.CreateElement("", "TestName", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");
						testElement.PrependChild(testNameElement);
					}
					testNameElement.InnerText = test.Name;
					XmlElement testItemsElement = XmlHelper.SelectSingleNode(testElement, "ITestItems");
					if (testItemsElement == null)
					{
						testItemsElement = xmlDocument.CreateElement("", "ITestItems", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");
						testElement.PrependChild(testItemsElement);
					}
					XmlElement testSettingsElement = XmlHelper.SelectSingleNode(testItemsElement, "Settings");
					if (testSettingsElement == null)
					{
						testSettingsElement = xmlDocument.CreateElement("", "Settings", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");
						testItemsElement.AppendChild(testSettingsElement);
					}
					// Any existing settings text is overwritten with test.Settings.
					testSettingsElement.InnerText = test.Settings;
				}
			}
			catch (Exception ex)
			{
				log.Error($"{GetModuleId()}: CreateRalviNor2FromISession() failed.", ex);
				throw;
			}
			return xmlDocument;
		}

		/// <summary>
		/// ConvertSessionToActionDtos calls this after the XML is built. The base version leaves
		/// the document as it is.
		/// </summary>
		protected virtual void TryToLoadTestData(ref XmlDocument XmlDoc)
		{
		}

		/// <summary>
		/// Callback the converter uses to change an action's format. When the requested format
		/// already matches, the action is returned unchanged.
		/// </summary>
		protected Syrora.HimsaConverters.Core.Data.ActionConversionDto NoahActionConverter(Syrora.HimsaConverters.Core.Data.ActionConversionDto action, short toFormatCode)
		{
			log.Info($"{GetModuleId()}: NoahActionConverter requested format {action.Format} to {toFormatCode}");
			if (action.Format == toFormatCode)
			{
				return action;
			}
			try
			{
				// The temporary action carries only the data type and public data that ConvertData
				// needs. The converted copy comes back through the out parameter, replacing the
				// action first created for aDest, and its ID and data type fill the returned DTO.
				INoahXAction noahXAction = moduleServer.CreateAction();
				noahXAction.DataType.Code = action.Code;
				noahXAction.DataType.Format = action.Format;
				noahXAction.DataType.FormatExt = action.FormatExt;
				noahXAction.PublicData = action.PublicData;
				INoahXAction aDest = moduleServer.CreateAction();
				noahXAction.ConvertData(toFormatCode, out aDest);
				log.Info($"{GetModuleId()}: NoahActionConverter successfully converted format {action.Format} to {toFormatCode}");
				return new Syrora.HimsaConverters.Core.Data.ActionConversionDto(aDest.ID, aDest.DataType.Code, aDest.DataType.Format, aDest.DataType.FormatExt, (byte[])aDest.PublicData);
			}
			catch (Exception ex)
			{
				log.Error($"{GetModuleId()}: Error calling NoahActionConverter", ex);
				// Rethrown so the converter that called back sees the failure; TryLoad and
				// CreateSessionList then log it and return their failure result.
				throw;
			}
		}

		public virtual List<ISession> CreateSessionList()
		{
			return CreateSessionListInternal();
		}

		public virtual bool Load(IEnumerable<INoahXAction> actions, ISession destination)
		{
			log.Info($"{GetModuleId()}: ISessionGenerator - Load called.");
			return TryLoad(actions, destination);
		}

		/// <summary>
		/// Each exported action is added as a new Noah action. One failing save is logged and the
		/// rest are still added.
		/// </summary>
		public virtual void Save(ISession session, DateTime groupId)
		{
			log.Info($"{GetModuleId()}: ISessionGenerator - Save called.");
			IEnumerable<ActionDTO> actionDtos = ConvertSessionToActionDtos(session, groupId);
			foreach (ActionDTO actionDto in actionDtos)
			{
				TrySaveToNoah(actionDto);
			}
		}

		/// <summary>
		/// objA must not be null, because its ActionGroup is read first. Only the first exported
		/// report whose FormatExt belongs to this module is used; if there is none, nothing
		/// changes.
		/// </summary>
		public virtual void Update(INoahXAction objA, INoahXAction objB, INoahXAction journalExisting, ISession session)
		{
			log.Info($"{GetModuleId()}: ISessionGenerator - Update called.");
			DateTime actionGroup = objA.ActionGroup;
			IEnumerable<ActionDTO> actionDtos = ConvertSessionToActionDtos(session, actionGroup);
			ActionDTO actionDTO = actionDtos.FirstOrDefault((ActionDTO dto) => dto.IsSupportedJournal(GetFormatExtModuleId()));
			if (actionDTO == null)
			{
				return;
			}
			// A new journal is written when none exists, when it belongs to another user, or when
			// it was created on an earlier day. Otherwise the same user's journal from today is
			// overwritten in place.
			if (journalExisting == null || IsCreatedByOtherUser(journalExisting) || IsCreatedAtEarlierDate(journalExisting))
			{
				log.Info($"{GetModuleId()}: New journal entry generated (ActionGroup: {actionGroup})");
				INoahXAction noahXAction = actionDTO.SwitchDomain(moduleServer.CreateAction());
				// The new journal joins the measurement's action group and references the
				// measurement actions.
				noahXAction.ActionGroup = actionGroup;
				noahXAction.ReferencedActions = GetReferencedActions(objA, objB);
				TrySaveToNoah(noahXAction);
			}
			else
			{
				journalExisting.Description = "Report associated with measurement";
				journalExisting.PublicData = actionDTO.PublicData;
				log.Info($"{GetModuleId()}: Journal entry updated (ActionGroup: {actionGroup})");
			}
		}

		public virtual void Remove(INoahXAction objA, INoahXAction objB, INoahXAction journal)
		{
			log.Info($"{GetModuleId()}: ISessionGenerator - Remove called.");
			// objA must not be null. The ids cover the whole client, and they are removed through
			// the first session that holds any of them.
			IEnumerable<int> noahActionIds = GetActionIdsMatching(objA.ActionGroup);
			if (noahActionIds.IsNullOrEmpty())
			{
				return;
			}
			INoahXSession noahXSession = moduleServer.CurrentClient?.Sessions?.FirstOrDefault((INoahXSession session) => session.Actions.Any((INoahXAction action) => noahActionIds.Any((int i) => i == action.ID)));
			foreach (int actionId in noahActionIds)
			{
				TryRemove(noahXSession, actionId);
			}
		}
	}
	/// <summary>
	/// Generator for the TEOAE module; its sessions and journal reports are selected by the TEOAE
	/// id and format extension.
	/// </summary>
	internal class TOAESessionGeneratorEx : SessionsGeneratorEx
	{
		public TOAESessionGeneratorEx(INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
			: base(noahModuleInterface, converter, logger)
		{
		}

		protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
		{
			return SELDAVEX.Common.DatabaseInterface.ModuleId.TEOAE;
		}

		protected override FormatExtModuleIdTypes GetFormatExtModuleId()
		{
			return FormatExtModuleIdTypes.TEOAE;
		}
	}
	/// <summary>
	/// Generator for the VO module, whose session XML gets version "1" because VO is not listed in
	/// XmlVersion.
	/// </summary>
	internal class VoSessionGeneratorEx : SessionsGeneratorEx
	{
		public VoSessionGeneratorEx(INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
			: base(noahModuleInterface, converter, logger)
		{
		}

		protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
		{
			return SELDAVEX.Common.DatabaseInterface.ModuleId.VO;
		}

		protected override FormatExtModuleIdTypes GetFormatExtModuleId()
		{
			return FormatExtModuleIdTypes.VO;
		}
	}
}
