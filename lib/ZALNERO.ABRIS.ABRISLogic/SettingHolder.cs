using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.Common.XmlTools;
using Resources = ZALNERO.ABRIS.ABRISCommon.Properties.Resources;

namespace ZALNERO.ABRIS.ABRISLogic
{
    /// <summary>
    /// The module's protocols (the factory protocol and the user's), the protocol in use and the
    /// general settings, kept in the user settings file under the module data path.
    /// </summary>
    public class SettingHolder
    {
        private static SettingHolder settingHolder;

        private readonly List<IAbrisProtocolSettings> protocols = new List<IAbrisProtocolSettings>();

        private SettingHolder()
        {
            GeneralSettings = new GeneralSettings();
            LoadSettings();
        }

        public GeneralSettings GeneralSettings { get; }

        /// <summary>
        /// The protocol the next test runs with.
        /// </summary>
        public IAbrisProtocolSettings ProtocolSettings { get; private set; }

        private static string SettingsFile => ABRISConstants.ModuleDataPath + ABRISConstants.userProtocolname;

        public static SettingHolder Instance()
        {
            return settingHolder ?? (settingHolder = new SettingHolder());
        }

        /// <summary>
        /// Makes the protocol the one in use; with save the choice is written to the settings file.
        /// </summary>
        public void SetProtocolSettings(IAbrisProtocolSettings protocol, bool save)
        {
            ProtocolSettings = protocol;
            if (save)
            {
                SaveSettings();
            }
        }

        /// <summary>
        /// All protocols, hidden ones too (a new list).
        /// </summary>
        public List<IAbrisProtocolSettings> GetProtocols()
        {
            return protocols.ToList();
        }

        public List<IAbrisProtocolSettings> GetVisibleProtocols()
        {
            return protocols.Where(protocol => protocol.Visible).ToList();
        }

        /// <summary>
        /// The protocol with the guid, or null.
        /// </summary>
        public IAbrisProtocolSettings GetProtocol(string guid)
        {
            return protocols.FirstOrDefault(protocol => protocol.GuidString == guid);
        }

        /// <summary>
        /// Whether a protocol of the same name is kept already (an imported protocol has a new
        /// guid, so its name tells it apart).
        /// </summary>
        public bool ProtocolExists(IAbrisProtocolSettings protocol)
        {
            return protocols.Any(kept => kept.Name == protocol.Name);
        }

        /// <summary>
        /// Whether the list holds a protocol with the protocol's guid.
        /// </summary>
        public bool ContainsProtocol(List<IAbrisProtocolSettings> list, IAbrisProtocolSettings protocol)
        {
            return list.Any(item => item.GuidString == protocol.GuidString);
        }

        public void AddProtocol(IAbrisProtocolSettings protocol)
        {
            if (!ContainsProtocol(protocols, protocol))
            {
                protocols.Add(protocol);
            }
        }

        /// <summary>
        /// Removes the protocol with the protocol's guid; when it was the one in use, the first
        /// visible protocol takes its place.
        /// </summary>
        public void RemoveProtocol(IAbrisProtocolSettings protocol)
        {
            protocols.RemoveAll(kept => kept.GuidString == protocol.GuidString);
            if (ProtocolSettings != null && ProtocolSettings.GuidString == protocol.GuidString)
            {
                ProtocolSettings = GetVisibleProtocols().FirstOrDefault();
            }
        }

        /// <summary>
        /// The head picture with the electrode positions of the protocol in use: the nape montage
        /// for simultaneous binaural testing, else the mastoid montage.
        /// </summary>
        public MainPictureData GetMainPictureData()
        {
            return GetMainPictureData(ProtocolSettings != null && ProtocolSettings.TestSimultaniously ? ImageType.Nape : ImageType.Mastoid);
        }

        /// <summary>
        /// The head picture of the montage with its electrode positions (vertex, ground, left or
        /// mastoid, right), in pixels of the 70x90 picture; the nape montage has no fourth
        /// electrode.
        /// </summary>
        public MainPictureData GetMainPictureData(ImageType type)
        {
            var data = new MainPictureData();
            if (type == ImageType.Nape)
            {
                data.SetElectrodePositions(new Point(35, 6), new Point(20, 45), new Point(52, 72), Point.Empty, Resources.Baby_head_side_70x90, ImageType.Nape);
            }
            else
            {
                data.SetElectrodePositions(new Point(35, 6), new Point(35, 30), new Point(8, 58), new Point(62, 58), Resources.Baby_head_front_70x90, ImageType.Mastoid);
            }

            return data;
        }

        /// <summary>
        /// Writes the general settings, the protocol in use and the user protocols; the factory
        /// protocol is built anew on each start.
        /// </summary>
        public void SaveSettings()
        {
            var document = XmlHelper.CreateDocument("ABRISSettings");
            var root = document.DocumentElement;
            GeneralSettings.SaveToXML(root.AddElement("GeneralSettings"));
            root.AddElement("CurrentProtocol", ProtocolSettings?.GuidString ?? "");
            var list = root.AddElement("Protocols");
            foreach (var protocol in protocols.Where(protocol => !protocol.FactoryProtocol))
            {
                protocol.SaveToXML(list.AddElement("Settings"));
                protocol.IsSaved = true;
            }

            Directory.CreateDirectory(ABRISConstants.ModuleDataPath);
            document.Save(SettingsFile);
        }

        private void LoadSettings()
        {
            protocols.Add(CreateFactoryProtocol());
            string current = null;
            if (File.Exists(SettingsFile))
            {
                var root = XmlHelper.Load(SettingsFile).DocumentElement;
                var general = XmlHelper.SelectSingleNode(root, "GeneralSettings");
                if (general != null)
                {
                    GeneralSettings.LoadFromXML(general);
                }

                current = root.ReadValue("CurrentProtocol", "");
                foreach (var element in root.SelectElements("Protocols/Settings/Protocol"))
                {
                    var protocol = new ProtocolSettings();
                    protocol.LoadFromXML(element);
                    protocol.IsSaved = true;
                    AddProtocol(protocol);
                }
            }

            ProtocolSettings = GetProtocol(current) ?? GetVisibleProtocols().FirstOrDefault();
        }

        /// <summary>
        /// The read-only default protocol: a click at the default intensity and time limit. It is
        /// the one protocol without a guid of its own (the empty guid), so the choice of it is
        /// kept across starts.
        /// </summary>
        private static IAbrisProtocolSettings CreateFactoryProtocol()
        {
            return new ProtocolSettings
            {
                Name = Resources.ABRISFactorySettings,
                Guid = Guid.Empty,
                FactoryProtocol = true,
                ReadOnly = true,
                IsSaved = true
            };
        }
    }
}
