/*
 * Reads and writes REM measurements in the current Noah client. CreateSessionList narrows the
 * client's session filter to pure-tone and PROM insertion gain data, keeps actions from the REM
 * and Idefix module IDs, and passes them to GetISessionsFromFilteredNoahActions. Load takes the
 * first two actions of a group, lets RemDataLoadFactory pick a loader, and converts the resulting
 * XML into the destination session. Save goes the other way and writes left, right and binaural QA
 * actions through two format strategies. Remove deletes the base actions, then the QA actions that
 * share the first action's group.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SELDAVEX.Database.NoahDatabaseNext;
using ZALNERO.Common.NoahDatabase.Extensions;
using IA.CommonTools.Logging;
using MimeRen.Extensions;
using MimeRen.FormatStrategies.Rem;
using Logger = IA.CommonTools.Logging.Logger;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using NoahDataConverter;
using SELDAVEX.Common.Utilities.NoahDatabase;

namespace MimeRen
{
    internal class RemSessionGenerator : SessionsGenerator
    {
        private static readonly Logger log = new Logger(nameof(RemSessionGenerator));
        private readonly IActionFormatStrategy formatStrategy;
        private readonly IActionFormatStrategy qaFormatStrategy;
        
        static RemSessionGenerator()
        {
            log.Info("Created");
        }

        public RemSessionGenerator(INoahXModuleInterface noahModuleServer)
            : base(noahModuleServer)
        {
            // In Save, formatStrategy writes the per-ear REM actions and qaFormatStrategy writes
            // the binaural QA action; both receive this generator.
            formatStrategy = RemActionFormatStrategyFactory.Create(this);
            qaFormatStrategy = QaActionFormatStrategyFactory.Create(this, FormatExtModuleIdTypes.REM);
        }

        private void RemoveQa(INoahXAction objA)
        {
            try
            {
                // Reset clears any filter an earlier call left, so only the QA data type applies
                // while the sessions below are enumerated.
                ModuleServer.CurrentClient.Sessions.Filter.Reset();

                ModuleServer.CurrentClient.Sessions.Filter.DataTypes.AddRange(
                    ModuleServer.CreateDataTypes(dtc_Qa, (short)0));
                
                foreach (var session in ModuleServer.CurrentClient.Sessions)
                {
                    // ToList copies the matches first, so removing by ID below does not change the
                    // collection being enumerated.
                    var actionsToRemove = session?.Actions?.Where(x => x.ActionGroup == objA.ActionGroup).ToList();
                    foreach (var action in actionsToRemove)
                    {
                        session.Actions.Remove(action.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error removing Qa and Amtas data from AudSessionGenerator.", ex);
            }
        }

        private void TryToLoadTestData(ref XmlDocument XmlDoc)
        {
            // trying to load, if the file exist, only for testing
            try
            {
                // The path is plain concatenation, so DebuggingPath needs a trailing separator.
                // When the file is present, its contents replace the generated document, and any
                // error is ignored so Save carries on.
                if (File.Exists(SettingsDictionaryFactory.Instance.DebuggingPath + "Remloadme.xml"))
                {
                    XmlDoc.Load(SettingsDictionaryFactory.Instance.DebuggingPath + "Remloadme.xml");
                }
            }
            catch (Exception) { }
        }
        
        /// <summary>
        /// Create measurements for all Idefix and Rem actions in client.
        /// </summary>
        /// <returns>List with measurements.</returns>
        public override List<SELDAVEX.Common.DatabaseInterface.ISession> CreateSessionList()
        {
            if (ModuleServer.CurrentClient == null)
            {
                return null;
            }

            SetSessionsFilter();

            var noahActions = ModuleServer.CurrentClient.Sessions
                .SelectMany(q => q.Actions)
                .Where(IsActionIdefixOrRem440)
                .ToList();

            return GetISessionsFromFilteredNoahActions(noahActions, ModuleId.REM);
        }

        private static bool IsActionIdefixOrRem440(INoahXAction action)
        {
            // Null actions are kept; otherwise the five listed module IDs are accepted, including
            // Idefix, which RemDataLoadFactory's module checks do not cover.
            if (action == null)
            {
                return true;
            }

            return action.ModuleID == 1441808 ||    //  Evrovex REM 4.4
                   action.ModuleID == 1441815 ||    //  Evrovex REM 4.5 icClient
                   action.ModuleID == 1441824 ||    //  Evrovex REM 4.5 SimpleOne
                   action.ModuleID == 1441830 ||    //  Evrovex REM 4.5 HODS
                   action.ModuleID == 1441817;      //  Evrovex Idefix
        }

      /// <summary>
        /// Load Rem measurement from Noah database.
        /// </summary>
        /// <param name="objects">Actions representing a Rem measurement.</param>
        /// <param name="destination">Measurement that will containt Rem data.</param>
        /// <returns>True if sucessfull loaded, otherwise false.</returns>
        public override bool Load(IEnumerable<INoahXAction> objects, SELDAVEX.Common.DatabaseInterface.ISession destination)
        {
            // ElementAt runs outside the try, so a group with fewer than two actions throws
            // ArgumentOutOfRangeException to the caller instead of returning false.
            var actionA = objects.ElementAt(0);
            var actionB = objects.ElementAt(1);
            try
            {
                // The factory receives both ear actions, so both actions' modules and formats
                // decide the loader.
                var rem = RemDataLoadFactory.Create(actionA, actionB, ModuleServer);
                // A null loader from the factory makes this call throw NullReferenceException,
                // which the catch turns into a logged false.
                var XmlDoc = rem.Load(actionA, actionB);

                CreateISessionFromRalviNor2(XmlDoc, destination);

                return true;
            }

            catch (Exception ex)
            {
                log.Error("Rem load failed proprietary data extraction", ex);
            }

            return false;
        }

        /// <summary>
        /// Save Rem measurement in Noah database.
        /// </summary>
        /// <param name="session">Containt all Rem data.</param>
        /// <param name="groupId"></param>
        public override void Save(SELDAVEX.Common.DatabaseInterface.ISession session, DateTime groupId)
        {
            var XmlDoc = CreateRalviNor2FromISession(ModuleId.REM, session);

            // When the debugging file exists, it replaces the document built from the session.
            TryToLoadTestData(ref XmlDoc);

            var remLeft = formatStrategy.Save(XmlDoc, SELDAVEX.Common.DatabaseInterface.EarSideId.L, groupId);
            var remRight = formatStrategy.Save(XmlDoc, SELDAVEX.Common.DatabaseInterface.EarSideId.R, groupId);
            var qa = qaFormatStrategy.Save(XmlDoc, SELDAVEX.Common.DatabaseInterface.EarSideId.Binaural, groupId);
            var actions = new List<INoahXAction>() {remLeft, remRight, qa};
            // Null results from the strategies are dropped, so only the actions they produced are
            // written.
            var targetCollection = actions.Where(item => item != null).ToList();

            targetCollection.ForEach(n => SaveActionToNoah(n, default(DateTime)));
        }

        public override void Remove(INoahXAction objA, INoahXAction objB, INoahXAction journal)
        {
            base.Remove(objA, objB, journal);
            // QA actions are matched by objA's ActionGroup across every filtered session. Errors
            // there are logged rather than thrown, so Remove still completes.
            RemoveQa(objA);
        }


        /// <summary>
        /// Create filter setting used to retrieve Rem actions from database.
        /// </summary>
        protected override void SetSessionsFilter()
        {
            ModuleServer.CurrentClient.Sessions.Filter.Reset();

            // RemDataLoadFactory checks format only for REM 4.5 actions and accepts 200 and 502
            // there, while its 4.4 branch takes any of these formats.
            var pureToneDataTypes = ModuleServer.CreateDataTypes(DataType.PureToneData, 100, 200, 502);
            var promInsertionGainDataTypes = ModuleServer.CreateDataTypes(DataType.PromInsertionGainData, 100, 200, 502);

            ModuleServer.CurrentClient.Sessions.Filter.DataTypes.AddRange(pureToneDataTypes);
            ModuleServer.CurrentClient.Sessions.Filter.DataTypes.AddRange(promInsertionGainDataTypes);
        }
    }
}
