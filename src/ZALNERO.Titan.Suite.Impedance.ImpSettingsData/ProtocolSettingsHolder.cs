/*
 * Keeps one process-wide set of impedance measurement protocols and lets callers find, add,
 * rename, remove, reorder and hide them. The set is built from a user settings XML file and a
 * built-in factory XML string. LoadFromXML fills AllProtocols in this order: it moves files left
 * in the suite data folder, reads user protocols, then factory ones, then report templates and
 * general settings, and finally applies protocol order, the hidden list and the last active
 * protocol from separate helper files. User protocols live in userDocument, which edits change in
 * place and SaveUserDocument writes whole to ImpUserSettings.xml.
 */
using ImpCommon;
using ZALNERO.Common.Data;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

using ZALNERO.SuiteCommon.SuiteData;

using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Settings.Tests;
using ZALNERO.Common.XmlTools;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;


using ZALNERO.Common.CommonTools.CollectionTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public sealed class ProtocolSettingsHolder : IProtocolSettingsHolder
    {
        #region Singelton Part

        /// <summary>
        /// Marked volatile so that the unlocked null check in Instance reads the latest write from
        /// other threads.
        /// </summary>
        private static volatile ProtocolSettingsHolder instance;
        private static readonly object syncRoot = new object();
        #endregion

        private readonly List<ISettingObserver> settingObservers;
        /// <summary>
        /// The in-memory copy of the user settings file. SaveToXML, RenameProtocol and Remove edit
        /// it in place, LoadDefaultUserDocument replaces it, and only SaveUserDocument writes it to
        /// disk.
        /// </summary>
        private XmlDocument userDocument;
        /// <summary>
        /// Filled only from the factory XML resource string by LoadFactoryProtocols and never
        /// saved.
        /// </summary>
        private XmlDocument factoryDocument;

        public Guid LastActiveProtocol { get; set; }
        /// <summary>
        /// Keeps the empty ReportTemplate document from the constructor unless LoadFromXML finds a
        /// Templates.xml to load into it.
        /// </summary>
        public XmlDocument TemplateDocument { get; }
        public GeneralSettings GeneralSettings { get; } = new GeneralSettings();
        public IList<ProtocolSettings> AllProtocols { get; private set; }
        public ProtocolSettings CurrentProtocolSettings { get; set; }
        public RegionCode SelectedRegionCode { get; set; } = RegionCode.Undefined;

        private ProtocolSettingsHolder()
        {
            AllProtocols = new List<ProtocolSettings>();
            CurrentProtocolSettings = new ProtocolSettings();
            settingObservers = new List<ISettingObserver>();

            // Empty documents are created here so the methods that edit or save userDocument have
            // a root element even before LoadFromXML runs.
            userDocument = XmlHelper.CreateDocument("ImpSettings", "ImpSettings.xsd", "1");
            factoryDocument = XmlHelper.CreateDocument("ImpSettings", "ImpSettings.xsd", "1");
            TemplateDocument = XmlHelper.CreateDocument("ReportTemplate");
        }

        public void DisposeAll()
        {
            // Calls CleanUp on every test view of every protocol; null protocols and protocols
            // without a test list are skipped.
            foreach(var ps in AllProtocols)
            {
                if(ps?.TestsList != null)
                {
                    foreach(var test in ps.TestsList)
                    {
                        test.testView.CleanUp();
                    }
                }
            }
        }

        // Loads the default document to userdocument. Resets impedance settings.
        public void SaveDefaultUserDocument()
        {
            LoadDefaultUserDocument();
            SaveUserDocument();
        }

        public bool ContainsProtocol(List<ProtocolSettings> list, ProtocolSettings ps)
        {
            // Compares the GUID strings as plain text, so two spellings of the same GUID, for
            // example different letter case, count as different protocols.
            return list.Any(p => p.GUID == ps.GUID);
        }

        public ProtocolSettings FindProtocolByGuid(Guid guid)
        {
            // Parses each protocol's GUID string with the Guid constructor, so one malformed
            // string makes the constructor throw before a later match is reached.
            return AllProtocols.FirstOrDefault(protocol => new Guid(protocol.GUID) == guid);
        }

        public void Subscribe(ISettingObserver observer)
        {
            settingObservers.Add(observer);
        }

        private void MoveOldSettings()
        {
            // Settings files used to sit in the suite data folder. They are moved into the module
            // data folder, which CreateDirectory makes if it is missing and leaves alone if it
            // exists.
            string oldUserSettingsFile = Path.Combine(ImpDefaultValues.SuiteDataPath, "ImpUserSettings.xml");
            string newUserSettingsFile = Path.Combine(ImpDefaultValues.ModuleDataPath, "ImpUserSettings.xml");

            if(File.Exists(oldUserSettingsFile))
            {
                Directory.CreateDirectory(ImpDefaultValues.ModuleDataPath);
                if(File.Exists(newUserSettingsFile))
                {
                    // File.Move throws when the destination exists, so an existing user file in
                    // the module folder is deleted and the old one replaces it.
                    File.Delete(newUserSettingsFile);
                }
                File.Move(
                    oldUserSettingsFile,
                    Path.Combine(ImpDefaultValues.ModuleDataPath, "ImpUserSettings.xml")
                );
            }

            string oldTemplates = Path.Combine(ImpDefaultValues.SuiteDataPath, "Templates.xml");

            // A templates file already in the module folder holds the templates saved since, so
            // the old one is moved only when there is none.
            if(File.Exists(oldTemplates) && !File.Exists(Path.Combine(ImpDefaultValues.ModuleDataPath, "Templates.xml")))
            {
                Directory.CreateDirectory(ImpDefaultValues.ModuleDataPath);
                File.Move(
                    oldTemplates,
                    Path.Combine(ImpDefaultValues.ModuleDataPath, "Templates.xml")
                );
            }
        }

        public void LoadFromXML()
        {
            // The loaders below append to AllProtocols, so it is emptied first to keep a second
            // load from doubling every entry.
            AllProtocols.Clear();

            MoveOldSettings();

            try
            {
                string userSettingsPath = Path.Combine(ImpDefaultValues.ModuleDataPath, "ImpUserSettings.xml");

                if(File.Exists(userSettingsPath))
                {
                    // LoadUserProtocols loads the file into the existing userDocument, so later
                    // edits and saves work on the file's content.
                    LoadUserProtocols(ref userDocument, userSettingsPath);
                }
                else
                {
                    LoadDefaultUserDocument();
                }
            }
            catch(Exception ex)
            {
                // Any failure while reading the user file falls back to an empty default document.
                // Protocols added before the failure stay in AllProtocols. The next save writes the
                // default document over the file, so the user is told the file could not be read.
                LoadDefaultUserDocument();
                MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.ImpUserSettingWrongFileFormat + Environment.NewLine + Environment.NewLine + ex.Message, MessagePriority.High, null);
            }

            // Factory protocols are added after the user ones, so they follow them in AllProtocols
            // until the stored order is applied below.
            LoadFactoryProtocols(ref factoryDocument, global::ImpCommon.Properties.Resources.ImpFactorySettings);

            if(File.Exists(Path.Combine(ImpDefaultValues.ModuleDataPath, "Templates.xml")))
            {
                TemplateDocument.Load(Path.Combine(ImpDefaultValues.ModuleDataPath, "Templates.xml"));
            }
            else if(File.Exists("Templates.xml"))
            {
                TemplateDocument.Load("Templates.xml");
            }

            var settingsNode = XmlHelper.SelectSingleNode(userDocument.DocumentElement, "Settings");
            GeneralSettings.LoadFromXML(settingsNode);

            // Convert legacy file if exists
            ConvertLegacyProtocolOrder();

            // Load and apply protocol order
            var protocolOrder = ProtocolOrderHelper.ReadFromSettings(Path.Combine(ImpDefaultValues.ModuleDataPath, ProtocolOrderHelper.FileName));
            // Reordering builds a new list, so AllProtocols is a different object from the one
            // filled above.
            AllProtocols = new List<ProtocolSettings>(ProtocolOrderHelper.OrderByGuids(AllProtocols, protocolOrder));

            // Load and apply hidden protocol list
            IEnumerable<Guid> hiddenProtocols = HiddenProtocolsHelper.ReadFromSettings(Path.Combine(ImpDefaultValues.ModuleDataPath, HiddenProtocolsHelper.FileName));
            // Every protocol gets Visible set, so any protocol whose Guid is absent from the
            // hidden file becomes visible, whatever it held before.
            AllProtocols.ForEach(x => x.Visible = !hiddenProtocols.Contains(x.Guid));
            LastActiveProtocol = LastActiveProtocolHelper.ReadFromSettings(Path.Combine(ImpDefaultValues.ModuleDataPath, LastActiveProtocolHelper.FileName));
        }

        private void LoadDefaultUserDocument()
        {
            // Only the document is replaced; protocols already in AllProtocols are not touched.
            userDocument = XmlHelper.CreateDocument("ImpSettings", "ImpSettings.xsd", "1");

            XmlElement settings = XmlHelper.AddElement(userDocument.DocumentElement, "Settings");
            XmlHelper.AddElement(settings, "HiddenProtocols");
        }

        private void LoadUserProtocols(ref XmlDocument doc, string filename)
        {
            doc.Load(filename);
            LoadProtocols(ref doc, false);
        }

        private void LoadFactoryProtocols(ref XmlDocument doc, string xml)
        {
            doc.LoadXml(xml);
            LoadProtocols(ref doc, true);
        }

        private void LoadProtocols(ref XmlDocument doc, bool factorySetting)
        {
            // Empty Protocol elements are skipped, and a node whose parsing throws is dropped with
            // continue, so one bad protocol does not stop the rest from loading.
            foreach(XmlElement protocolNode in XmlHelper.SelectNodes(doc.DocumentElement, "Protocol"))
            {
                if(!protocolNode.IsEmpty)
                {
                    ProtocolSettings newProtocol = new ProtocolSettings();
                    try
                    {
                        newProtocol.LoadFromXML(protocolNode);
                    }
                    catch { continue; }
                    // Set after parsing so the flag reflects which document the node came from.
                    newProtocol.FactoryProtocol = factorySetting;
                    try
                    {
                        AllProtocols.Add(newProtocol);
                    }
                    catch(ArgumentException) { }
                }
            }
        }

        private void SaveUserDocument()
        {
            try
            {
                // A failed write is reported at low priority and swallowed, so callers carry on
                // with the in-memory state even when the disk copy is stale.
                userDocument.Save(Path.Combine(ImpDefaultValues.ModuleDataPath, "ImpUserSettings.xml"));
            }
            catch(Exception ex)
            {
                MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.ImpUserSettingsWriteError + Environment.NewLine + Environment.NewLine + ex.Message, MessagePriority.Low, null);
            }
        }

        //  Save the current protocol to file
        public void SaveToXML(string protocolSettingsName)
        {
            XmlElement newProtocol = null;
            // Elements are matched by the text of their ProtocolName child; the first match is
            // reused.
            foreach(XmlElement oldProtocol in XmlHelper.SelectNodes(userDocument.DocumentElement, "Protocol"))
            {
                XmlElement protocolName = XmlHelper.SelectSingleNode(oldProtocol, "ProtocolName");
                if(protocolName != null)
                {
                    if(protocolSettingsName == protocolName.InnerText) // See if the protocol exists already
                    {
                        newProtocol = oldProtocol;
                        break;
                    }
                }
            }
            if(newProtocol != null) // If so, delete it...
            {
                // RemoveAll clears the element's children and attributes but leaves the element
                // where it is, so the protocol is rewritten at its old position in the file.
                newProtocol.RemoveAll();
            }
            else // ...otherwise, create a new one
            {
                newProtocol = XmlHelper.AddElement(userDocument.DocumentElement, "Protocol");
            }

            CurrentProtocolSettings.Name = protocolSettingsName;
            // For a factory protocol nothing is written, so the element stays empty or newly
            // created when the document is saved.
            if(!CurrentProtocolSettings.FactoryProtocol)
            {
                CurrentProtocolSettings.SaveToXML(newProtocol);   //SAVE TO FILE
            }
            SaveUserDocument();
        }

        public List<string> GetNamesOfAllProtocols()
        {
            return AllProtocols.Select(protocol => protocol.Name).ToList();
        }

        public List<string> GetNamesOfProtocols()
        {
            return AllProtocols.Where(x => x.Visible).Select(x => x.Name).ToList();
        }

        public List<ProtocolSettings> GetVisibleProtocols()
        {
            // Visible protocols are matched back by name, so if two protocols share a name, only
            // the first one in AllProtocols is cloned, once for each of the two names.
            List<string> visibleProtocols = GetNamesOfProtocols();
            var protocols = new List<ProtocolSettings>();
            foreach(string name in visibleProtocols)
            {
                foreach(var p in AllProtocols)
                {
                    if(p.Name == name)
                    {
                        protocols.Add(p.Clone());
                        break;
                    }
                }
            }
            return protocols;
        }

        public void SaveProtocol(ProtocolSettings ps)
        {
            // Only the in-memory LastActiveProtocol is set here; UpdateLastActiveProtocol is what
            // writes it to its file.
            LastActiveProtocol = ps.Guid;
            CurrentProtocolSettings.Name = ps.Name;
            SaveToXML(ps.Name);
        }

        public void AddProtocol(ProtocolSettings ps)
        {
            // No name check happens here; because SaveToXML finds elements by name, a protocol
            // with an existing name is written into that protocol's element.
            AllProtocols.Add(ps);
            CurrentProtocolSettings = ps;
            SaveProtocol(ps);
        }

        public void RenameProtocol(string newName, string oldName)
        {
            // Only the first protocol and the first XML element with the old name are renamed. The
            // document is changed in memory and reaches disk on the next SaveUserDocument call.
            var ps = AllProtocols.FirstOrDefault(x => x.Name == oldName);
            if(ps == null)
            {
                return;
            }
            ps.Name = newName;
            foreach(XmlElement protocol in XmlHelper.SelectNodes(userDocument.DocumentElement, "Protocol"))
            {
                XmlElement protocolName = XmlHelper.SelectSingleNode(protocol, "ProtocolName");
                if(protocolName != null)
                {
                    if(protocolName.InnerText == oldName)
                    {
                        protocolName.InnerText = newName;
                        return;
                    }
                }
            }
        }

        public bool Remove(string name)
        {
            var ps = AllProtocols.FirstOrDefault(x => x.Name == name);
            if(ps == null)
            {
                return false;
            }
            // Factory protocols are refused because they do not come from the user document and
            // would be read again on the next load.
            if(ps.FactoryProtocol)
            {
                return false;
            }

            XmlElement protocolNode = GetProtocolByName(name, XmlHelper.SelectNodes(userDocument.DocumentElement, "Protocol"));
            if(protocolNode != null)
            {
                userDocument.DocumentElement.RemoveChild(protocolNode);
            }

            // The removed protocol's Guid is also removed from the hidden list kept in the user
            // document's Settings element; at most one matching entry is removed.
            foreach(XmlElement node in XmlHelper.SelectNodes(userDocument.DocumentElement, "Settings/HiddenProtocols/Guid"))
            {
                if(node.InnerText == XmlHelper.SelectSingleNode(protocolNode, "ProtocolName").GetAttribute("Guid"))
                {
                    XmlElement settings = XmlHelper.SelectSingleNode(userDocument.DocumentElement, "Settings/HiddenProtocols");
                    settings.RemoveChild(node);
                    break;
                }
            }
            // The in-memory list is changed last, after the XML, and the whole document is then
            // saved.
            AllProtocols.Remove(ps);
            SaveUserDocument();
            return true;
        }

        private XmlElement GetProtocolByName(string name, XmlNodeList protocolList)
        {
            // Returns the first element whose ProtocolName text equals the name, or null when
            // there is none.
            foreach(XmlElement p in protocolList)
            {
                XmlElement protocolName = XmlHelper.SelectSingleNode(p, "ProtocolName");
                if(protocolName != null)
                {
                    if(protocolName.InnerText == name)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        // Check to see if the protocolname already exists (and if its not for protocol that's currently being edited)
        public bool ProtocolSettingsExistExcept(string protocol, string guid)
        {
            // Ignores the protocol being edited: with a protocol A whose GUID string is g, calling
            // with ("A", g) gives false unless another protocol is also named A.
            return AllProtocols.Where(ps => guid != ps.GUID).Any(ps => ps.Name == protocol);
        }

        // Check to see if the protocolname already exists
        public bool ProtocolSettingsExist(string protocolName)
        {
            return AllProtocols.Any(x => x.Name == protocolName);
        }

        public ProtocolSettings GetProtocolSettings(string protocolName)
        {
            return AllProtocols.FirstOrDefault(x => x.Name == protocolName);
        }

        public string GetLastProtocolName()
        {
            // Example: if the last active protocol is hidden, the name of the first visible
            // protocol in current order is returned; with no visible protocols the result is an
            // empty string.
            return AllProtocols.FirstOrDefault(x => x.Visible && x.Guid == LastActiveProtocol)?.Name // Get the protocol we last selected
                   ?? AllProtocols.FirstOrDefault(x => x.Visible)?.Name                              // Otherwise get the first protocol
                   ?? string.Empty;
        }

        public static ProtocolSettingsHolder Instance()
        {
            // Double-checked locking: the lock is taken only while no instance exists, and the
            // second check stops two threads that both passed the first from creating two holders.
            if(instance == null)
            {
                lock(syncRoot)
                {
                    if(instance == null)
                    {
                        instance = new ProtocolSettingsHolder();
                    }
                }
            }
            return instance;
        }

        public SortedList<RegionCode, SortedList<string, bool>> GetGroupedProtocolList()
        {
            var groupMatrix = new SortedList<RegionCode, SortedList<string, bool>>();
            // Builds one name-sorted list per region, mapping each protocol name to its Visible
            // flag; regions are sorted by RegionCode.
            foreach(ProtocolSettings protocol in AllProtocols)
            {
                if(!groupMatrix.ContainsKey(protocol.Region))
                {
                    var list = new SortedList<string, bool> { { protocol.Name, protocol.Visible } };
                    groupMatrix.Add(protocol.Region, list);
                }
                else
                {
                    int index = groupMatrix.IndexOfKey(protocol.Region);
                    // SortedList.Add throws ArgumentException on a duplicate key, so two protocols
                    // with the same name in one region make this method throw.
                    groupMatrix.Values[index].Add(protocol.Name, protocol.Visible);
                }
            }
            return groupMatrix;
        }

        private void ConvertLegacyProtocolOrder()
        {
            // Older user files kept the protocol order as Guid elements under
            // Settings/ProtocolOrder. Those GUID texts are written to the order file and the node
            // is removed from userDocument, which reaches disk on the next save.
            var legacyNode = XmlHelper.SelectSingleNode(userDocument.DocumentElement, "Settings/ProtocolOrder");
            if(legacyNode != null)
            {
                var nodes = XmlHelper.SelectNodes(userDocument.DocumentElement, "Settings/ProtocolOrder/Guid");
                var guids = nodes?.Cast<XmlElement>().Select(x => x.InnerText).ToList();

                ProtocolOrderHelper.WriteToSettings(guids, Path.Combine(ImpDefaultValues.ModuleDataPath, ProtocolOrderHelper.FileName));
                legacyNode.ParentNode?.RemoveChild(legacyNode);
            }
        }

        public void UpdateShownProtocolList(List<string> protocolNames)
        {
            try
            {
                // Names are turned into GUIDs first, so the reordered list and the saved order
                // file are both keyed by GUID. Any failure is reported at low priority instead of
                // thrown.
                List<string> orderByGuids = ProtocolOrderHelper.NameOrderToGuidOrder(AllProtocols, protocolNames).ToList();
                AllProtocols = new List<ProtocolSettings>(ProtocolOrderHelper.OrderByGuids(AllProtocols, orderByGuids));
                ProtocolOrderHelper.WriteToSettings(orderByGuids, Path.Combine(ImpDefaultValues.ModuleDataPath, ProtocolOrderHelper.FileName));
            }
            catch(Exception ex)
            {
                MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.ImpUserSettingsWriteError + Environment.NewLine + Environment.NewLine + ex.Message, MessagePriority.Low, null);
            }
        }

        public void UpdateHiddenProtocolList(List<string> protocolNames)
        {
            // Names with no matching protocol are dropped. The query is lazy, so it runs again for
            // each Contains call below and once more when written.
            IEnumerable<Guid> hiddenProtocols = protocolNames
                                               .Select(GetProtocolByName)
                                               .Where(x => x != null)
                                               .Select(x => x.Guid);

            AllProtocols.ForEach(x => x.Visible = !hiddenProtocols.Contains(x.Guid));
            HiddenProtocolsHelper.WriteToSettings(hiddenProtocols, Path.Combine(ImpDefaultValues.ModuleDataPath, HiddenProtocolsHelper.FileName));
        }

        private ProtocolSettings GetProtocolByName(string name)
        {
            return AllProtocols.FirstOrDefault(protocol => protocol.Name == name);
        }

        public void UpdateLastActiveProtocol(Guid guid)
        {
            // Only the file is written; the in-memory LastActiveProtocol property is left
            // unchanged.
            LastActiveProtocolHelper.WriteToSettings(guid, Path.Combine(ImpDefaultValues.ModuleDataPath, LastActiveProtocolHelper.FileName));
        }
    }
}
