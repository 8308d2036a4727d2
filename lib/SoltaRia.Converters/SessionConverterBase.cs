using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using SoltaRia.Data.Converters;
using SoltaRia.Data.Converters.Extensions;
using SoltaRia.Data.Himsa;
using SoltaRia.DataTransferObjects;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.DependenciesCloned.XmlTools;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Extensions;
using SoltaRia.Helpers;

namespace SoltaRia.Converters
{
    /// <summary>
    /// What the module converters share. A session becomes one action per ear measured (the module's
    /// standard record as public data, the whole session document compressed as private data) and a
    /// journal entry holding the session's report; the actions of one action group become a session
    /// again, read from the private data or, for actions other programs wrote, from the public data.
    /// </summary>
    internal abstract class SessionConverterBase : INoahConcreteConverter
    {
        /// <summary>
        /// Format of a journal entry: the report as XML text.
        /// </summary>
        internal const short JournalFormat = 1;

        protected SessionConverterBase(int noahVersion)
        {
            NoahVersion = noahVersion;
        }

        /// <summary>
        /// Noah's version times 100.
        /// </summary>
        protected int NoahVersion { get; }

        protected abstract ModuleId ModuleId { get; }

        protected abstract FormatExtModuleIdTypes FormatExt { get; }

        /// <summary>
        /// The data types of the module's measurement actions.
        /// </summary>
        protected abstract DataType[] DataTypes { get; }

        /// <summary>
        /// The ears an action is saved for, each when the session measured it.
        /// </summary>
        protected virtual EarSideId[] Ears
        {
            get { return new[] { EarSideId.Left, EarSideId.Right }; }
        }

        protected abstract IActionFormatStrategy CreateStrategy();

        [Obsolete("SessionDTO has changed to a version 2")]
        public IEnumerable<ActionDTO> Export(SessionDTO session)
        {
            byte[] data = SessionToRalviNor.Convert(session);
            if (data == null)
            {
                return new List<ActionDTO>();
            }

            return Export(new SessionDTOv2(Guid.NewGuid(), session.CreateDate, session.ModuleId, data, null));
        }

        public IEnumerable<ActionDTO> Export(SessionDTOv2 session)
        {
            var actions = new List<ActionDTO>();
            XmlDocument ralviNor = session?.Data.BinaryToXml();
            if (ralviNor?.DocumentElement == null)
            {
                return actions;
            }

            IActionFormatStrategy strategy = CreateStrategy();
            foreach (EarSideId ear in Ears)
            {
                ActionDTO action = strategy.Save(ralviNor, ear, session.CreateDate);
                if (action != null)
                {
                    actions.Add(action);
                }
            }

            ActionDTO journal = CreateJournal(ralviNor, session.CreateDate);
            if (journal != null)
            {
                actions.Add(journal);
            }

            Logger.Info($"{ModuleId}: session exported as {actions.Count} actions.");
            return actions;
        }

        /// <summary>
        /// The session of the latest action group among the module's actions; an empty session when
        /// there is none or its data can't be read.
        /// </summary>
        public SessionDTOv2 Import(IEnumerable<ActionDTO> actions)
        {
            List<ActionDTO> own = actions?.Only(DataTypes).ToList() ?? new List<ActionDTO>();
            if (own.Count == 0)
            {
                return new SessionDTOv2();
            }

            DateTime group = own.LastModified().ActionGroup;
            own = own.Where(action => action.ActionGroup == group).OrderByDescending(action => action.LastModifyDate).ToList();
            XmlDocument ralviNor = LoadDocument(own);
            if (ralviNor?.DocumentElement == null)
            {
                return new SessionDTOv2();
            }

            return new SessionDTOv2(group.ToGuid(), group, ModuleId, ralviNor.FromXmlDocument(), null);
        }

        /// <summary>
        /// One session per action group holding the module's actions, with the ids of those actions and
        /// of the group's journal entries for the module.
        /// </summary>
        public IEnumerable<(SessionDTOv2 Session, IEnumerable<Guid> Ids)> Sessions(IEnumerable<ActionDTO> actions)
        {
            var sessions = new List<(SessionDTOv2 Session, IEnumerable<Guid> Ids)>();
            foreach (IEnumerable<ActionDTO> group in actions.GroupActions())
            {
                List<ActionDTO> own = group.Only(DataTypes).ToList();
                if (own.Count == 0)
                {
                    continue;
                }

                SessionDTOv2 session = Import(own);
                if (session.Data == null)
                {
                    continue;
                }

                IEnumerable<Guid> ids = own
                    .Concat(group.Where(action => action.IsDataType(DataType.dtc_JournalEntry, FormatExt)))
                    .Select(action => action.ActionGuid)
                    .ToList();
                sessions.Add((session, ids));
            }

            return sessions;
        }

        /// <summary>
        /// The session document of one action group (latest action first): the first action's private
        /// data, else what the public data holds.
        /// </summary>
        protected virtual XmlDocument LoadDocument(IList<ActionDTO> actions)
        {
            return ReadPrivateData(actions) ?? ReadPublicData(actions);
        }

        /// <summary>
        /// The session document the public data of actions other programs wrote holds; null when the
        /// module can't read it.
        /// </summary>
        protected virtual XmlDocument ReadPublicData(IList<ActionDTO> actions)
        {
            return null;
        }

        protected static XmlDocument ReadPrivateData(IEnumerable<ActionDTO> actions)
        {
            foreach (ActionDTO action in actions)
            {
                var xml = new XmlDocument();
                if (action.PrivateData != null && action.ReadPrivateXmlFromPrivatePart(ref xml))
                {
                    return xml;
                }
            }

            return null;
        }

        /// <summary>
        /// A journal entry holding the report of the session (Session/Settings/Report, Base64); null when
        /// the session has none.
        /// </summary>
        private ActionDTO CreateJournal(XmlDocument ralviNor, DateTime groupId)
        {
            string report = XmlHelper.SelectSingleNode(ralviNor.DocumentElement, "Session/Settings/Report")?.InnerText;
            if (string.IsNullOrEmpty(report))
            {
                return null;
            }

            return new ActionDTO(
                new DataTypeDTO((short)DataType.dtc_JournalEntry, JournalFormat, (short)FormatExt),
                Encoding.Default.GetBytes(XmlHelper.Base64Decode(report)),
                null,
                groupId,
                "Report associated with measurement");
        }
    }
}
