/*
 * Owns the list of testers loaded from Examiner.xml in the settings folder and tracks which one is
 * selected. Testers read from the file call back into CreateTesterSetting, which asks each
 * module's logic to turn XML into settings objects. Selecting a tester stores its key in the suite
 * settings, then raises SelectedTesterChanged and InitializationDoneEvent, with InitializationDone
 * false between them. Save and Deactivate write every tester and the selected key back to the same
 * file.
 */
using System.IO;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.XmlTools;
using System.Collections.Generic;

namespace ZALNERO.SuiteCommon.SuiteLogic.Tester
{
    /// <summary>
    /// Manege all Testers
    /// </summary>
    public class TesterManager : ITesterManager
    {
        #region variables

        private ITester selectedTester;
        private readonly MainLogic suiteLogic;
        private readonly List<ITester> availebelTesters;
        /// <summary>
        /// Set only by Load from the file's LastTester element; later selections do not change it.
        /// </summary>
        private string lastTesterKey;

        #endregion

        #region constructer

        public TesterManager(MainLogic suiteLogic)
        {
            availebelTesters = new List<ITester>();
            this.suiteLogic = suiteLogic;
            var xmlDocument = new XmlDocument();
            // A missing or zero-length file leaves an empty document, which is still passed to
            // Load.
            if (File.Exists(suiteLogic.Configuration.SettingsPath + "\\Examiner.xml") &&
                new FileInfo(suiteLogic.Configuration.SettingsPath + "\\Examiner.xml").Length != 0)
            {
                xmlDocument = XmlHelper.Load(suiteLogic.Configuration.SettingsPath + "\\Examiner.xml");
            }
            Load(xmlDocument);
        }

        #endregion

        #region interface ITersterManager

        public IEnumerable<ITester> AvailebelTesters
        {
            get
            {
                DatabaseType type = DatabaseType.Neither;
                if (suiteLogic.Database != null)
                {
                    type = suiteLogic.Database.DatabaseType;
                }
                // Where is lazy, so the filter uses the database type and list contents at
                // enumeration time, not at the time of the call. Without a database, only testers
                // of type Neither are visible.
                return availebelTesters.Where(n => n.DbType == type);
            }
        }

        public bool InitializationDone { get; set; }
        
        public ITester SelectedTester
        {
            get
            {
                return selectedTester;
            }
            set
            {
                // Selecting the current tester again does nothing: there is no save and no event.
                if (selectedTester == value)
                {
                    return;
                }
                // InitializationDone stays false while SelectedTesterChanged handlers run, and
                // becomes true before InitializationDoneEvent fires.
                InitializationDone = false;
                selectedTester = value;
                // value must not be null here, because its Key is read.
                suiteLogic.SuiteSetting.TesterSetting.LastTesterKey = selectedTester.Key;
                suiteLogic.SuiteSetting.Save(false);
                if (SelectedTesterChanged != null)
                {
                    SelectedTesterChanged(selectedTester);
                }
                InitializationDone = true;
                if (InitializationDoneEvent != null)
                {
                    InitializationDoneEvent();
                }
            }
        }
        
        public event AvailableTesterChangedDelegate AvailebelTesterChanged;
        
        public event SelectedTesterChangedDelegate SelectedTesterChanged;

        public event InitializationDoneEventDelegate InitializationDoneEvent;

        public void AddTester(ITester tester)
        {
            // There is no duplicate check. Listeners get the filtered AvailebelTesters view, so a
            // tester whose DbType differs from the current database is stored but not shown to
            // them.
            availebelTesters.Add(tester);
            if (AvailebelTesterChanged != null)
            {
                AvailebelTesterChanged(AvailebelTesters);
            }
        }

        public void RemoveTester(ITester tester)
        {
            // A tester not in the list is ignored, and no event is raised.
            if (!availebelTesters.Contains(tester))
            {
                return;
            }
            availebelTesters.Remove(tester);
            if (AvailebelTesterChanged != null)
            {
                AvailebelTesterChanged(AvailebelTesters);
            }
        }

        /// <summary>
        /// Create new ITester
        /// </summary>
        public ITester CreateTester(string initials, string key)
        {
            // Without a database the tester gets the Neither type; otherwise the current database type.
            return new Tester(initials, key, suiteLogic.Database != null ? suiteLogic.Database.DatabaseType : DatabaseType.Neither);
        }

        /// <summary>
        /// Get last active tester
        /// </summary>
        public ITester GetLastTester()
        {
            // Searches only testers of the current database type and returns null if none has the
            // stored key.
            return AvailebelTesters.FirstOrDefault(n => n.Key == lastTesterKey);
        }

        public void LoadLastTester()
        {
            var tester = AvailebelTesters.FirstOrDefault(n => n.Key == lastTesterKey);
            if (tester != null)
            {
                // Goes through the SelectedTester setter, so it saves the suite settings and
                // raises both selection events.
                SelectedTester = tester;
            }
        }

        public void Save()
        {
            Save(suiteLogic.Configuration.SettingsPath + "\\Examiner.xml");
        }

        #endregion

        #region local function

        public void Load(XmlDocument xmlDocument)
        {
            // Testers and LastTester are looked up under the document element. Load appends to the
            // list, so calling it again adds the same testers a second time.
            var element = XmlHelper.SelectSingleNode(xmlDocument.DocumentElement, "Testers");
            if (element == null)
            {
                return;
            }
            foreach (XmlElement examinerElement in XmlHelper.SelectNodes(element, "Tester"))
            {
                // Each Tester parses its modules at once, so module logic must be reachable for
                // every ModuleId found in the file.
                availebelTesters.Add(new Tester(examinerElement, this));
            }
            var lastTester = XmlHelper.SelectSingleNode(xmlDocument.DocumentElement, "LastTester");
            if (lastTester != null)
            {
                // The LastTester element must carry a Key attribute.
                lastTesterKey = lastTester.Attributes["Key"].InnerText;
            }
        }

        public void Save(string fileName)
        {
            var xmlDocument = XmlHelper.CreateDocument("TesterSettings");
            var testers = XmlHelper.AddElement(xmlDocument.DocumentElement, "Testers");
            // Writes every tester, whatever its database type. Each entry is cast to Tester, so
            // every tester in the list must be that concrete class, which is what CreateTester
            // returns.
            foreach (var tester in availebelTesters)
            {
                ((Tester)tester).Save(testers);
            }
            // LastTester is written only when a tester is selected.
            if (selectedTester != null)
            {
                var lastTester = XmlHelper.AddElement(xmlDocument.DocumentElement, "LastTester");
                XmlHelper.AddAttribute(lastTester, "Key", selectedTester.Key);
            }
            xmlDocument.Save(fileName);
        }

        public void ResetSettingsForSelectedTester()
        {
            // Needs a selected tester. SelectedTesterChanged handlers then see cleared settings,
            // which the tester reloads from its XML on the next lookup.
            selectedTester.ResetSettings();
            InitializationDone = false;
            if (SelectedTesterChanged != null)
            {
                SelectedTesterChanged(selectedTester);
            }
            InitializationDone = true;
            if (InitializationDoneEvent != null)
            {
                InitializationDoneEvent();
            }
        }

        internal ITesterSettings CreateTesterSetting(ModuleId moduleId, XmlElement xmlElement)
        {
            // The module named by moduleId must expose ITesterSettingsCreator.
            return suiteLogic.GetModuleLogic(moduleId).GetInterface<ITesterSettingsCreator>().CreateTesterSettings(xmlElement);
        }
        #endregion

        public void Deactivate()
        {
            // Writes to the same path as Save().
            Save(suiteLogic.Configuration.SettingsPath + "\\Examiner.xml");
        }

    }
}
