/*
 * Holds one tester's identity (initials, key, database type) and caches settings objects per
 * module in a dictionary keyed by ModuleId. When built from an XML element, the constructor loads
 * every Module child at once through TesterManager.CreateTesterSetting. A tester built from plain
 * values has no element, so its settings come only from Add. A lookup for a module not yet cached
 * first tries to load it from the element, and ResetSettings empties the cache so later lookups
 * rebuild it from that element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.XmlTools;
using System;

namespace ZALNERO.SuiteCommon.SuiteLogic.Tester
{
    /// <summary>
    /// Class for saving examinator settings.
    /// </summary>
    internal class Tester : ITester
    {
        #region variables

        /// <summary>
        /// Null for testers made with the value constructor; each load method checks this and then
        /// does nothing.
        /// </summary>
        private readonly XmlElement element;
        private readonly TesterManager testerManager;
        /// <summary>
        /// A module gets a key here only once it was found in the XML or given a setting through
        /// Add.
        /// </summary>
        private readonly Dictionary<ModuleId, List<ITesterSettings>> testSettings = new Dictionary<ModuleId, List<ITesterSettings>>();
        private readonly string initials;
        private readonly string key;
        private readonly DatabaseType dbType;

        #endregion

        #region constructer

        /// <summary>
        /// Enum.Parse throws if DbType is missing or names no DatabaseType value. The chained
        /// constructor runs first, so element and testerManager are set before LoadTesterSettings
        /// reads them.
        /// </summary>
        public Tester(XmlElement element, TesterManager testerManager)
            : this(
                element.GetAttribute("Initials"), element.GetAttribute("Key"),
                (DatabaseType)Enum.Parse(typeof(DatabaseType), element.GetAttribute("DbType")))
        {
            this.element = element;
            this.testerManager = testerManager;
            LoadTesterSettings();
        }

        public Tester(string initials, string key, DatabaseType dbType)
        {
            this.initials = initials;
            this.key = key;
            this.dbType = dbType;
        }

        #endregion

        #region interface ITester

        public string Initials
        {
            get
            {
                return initials;
            }
        }

        public string Key 
        {
            get 
            { 
                return key; 
            } 
        }

        public DatabaseType DbType
        {
            get
            {
                return dbType;
            }
        }

        public IEnumerable<ITesterSettings> GetTesterSettings(ModuleId moduleId)
        {
            if (!testSettings.ContainsKey(moduleId))
            {
                LoadTesterSettings(moduleId);
            }
            // A module with no Module element is never cached, so the empty list returned here is
            // new on each call, the XML is scanned again next time, and adding to it changes
            // nothing.
            return testSettings.FirstOrDefault(n => n.Key == moduleId).Value ?? new List<ITesterSettings>();
        }

        public ITesterSettings GetTesterSetting(ModuleId moduleId, string id)
        {
            if (!testSettings.ContainsKey(moduleId))
            {
                LoadTesterSettings(moduleId);
            }
            // Still absent means the XML has no such module. Null is returned then, as it is when
            // no setting has the given Id.
            if (!testSettings.ContainsKey(moduleId))
            {
                return null;
            }
            return testSettings[moduleId].FirstOrDefault(n => n.Id == id);
        }

        public void Add(ModuleId moduleId, ITesterSettings testerSettings)
        {
            if (!testSettings.ContainsKey(moduleId))
            {
                // Creates the module's list on first use. Settings with the same Id are not
                // rejected, and GetTesterSetting then returns the first one.
                testSettings.Add(moduleId, new List<ITesterSettings>());
            }
            testSettings[moduleId].Add(testerSettings);
        }

        public void ResetSettings()
        {
            // Afterwards each lookup reloads its module from the element, so an XML-backed tester
            // returns to its file values and a value-built tester has none.
            testSettings.Clear();
        }

        #endregion

        #region local functions

        void LoadTesterSettings(ModuleId moduleId)
        {
            if (element == null)
            {
                return;
            }
            // Every Module Id is parsed, even for modules not asked for, so one unknown Id makes
            // Enum.Parse throw. Each child node must be an element, because foreach casts it to
            // XmlElement.
            foreach (XmlElement moduleElement in XmlHelper.SelectNodes(element, "Module"))
            {
                ModuleId id = (ModuleId)Enum.Parse(typeof(ModuleId), moduleElement.GetAttribute("Id"));
                if (moduleId == id)
                {
                    testSettings.Add(moduleId, new List<ITesterSettings>());
                    foreach (XmlElement settingElement in moduleElement.ChildNodes)
                    {
                        testSettings[moduleId].Add(testerManager.CreateTesterSetting(moduleId, settingElement));
                    }
                }
            }
        }

        void LoadTesterSettings()
        {
            if (element == null)
            {
                return;
            }
            foreach (XmlElement moduleElement in XmlHelper.SelectNodes(element, "Module"))
            {
                ModuleId id = (ModuleId)Enum.Parse(typeof(ModuleId), moduleElement.GetAttribute("Id"));
                // Each Module Id may appear only once, because Dictionary.Add throws on a repeat.
                testSettings.Add(id, new List<ITesterSettings>());
                foreach (XmlElement settingElement in moduleElement.ChildNodes)
                {
                    testSettings[id].Add(testerManager.CreateTesterSetting(id, settingElement));
                }
            }
        }

        #endregion
    }
}
