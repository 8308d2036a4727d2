using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.TELogic
{
    /// <summary>
    /// The TE protocols and the module's general settings, kept in TESettings.xml in the module's
    /// data folder, and the protocol loaded into the current session. Without a settings file the
    /// module starts with a screening and a diagnostic protocol.
    /// </summary>
    public class SettingHolder
    {
        private const string SettingsFileName = "TESettings.xml";

        private readonly Action<ProtocolSettings> applyProtocol;

        private RegionCode region = RegionCode.NOT_SPECIFIED;

        /// <summary>
        /// Reads the settings from the folder; applyProtocol runs the loaded protocol in the current session.
        /// </summary>
        public SettingHolder(string folder, Action<ProtocolSettings> applyProtocol)
        {
            Folder = folder;
            this.applyProtocol = applyProtocol;
            ProtocolList = new List<ProtocolSettings>();
            GeneralSettings = new GeneralSettings();
            LoadSettings();
        }

        /// <summary>
        /// The folder the settings file is in.
        /// </summary>
        public string Folder { get; }

        /// <summary>
        /// Every protocol, hidden and temporary ones included, in the order they are offered.
        /// </summary>
        public List<ProtocolSettings> ProtocolList { get; private set; }

        /// <summary>
        /// The protocol loaded for the current session.
        /// </summary>
        public ProtocolSettings CurrentProtocol { get; private set; }

        public GeneralSettings GeneralSettings { get; private set; }

        /// <summary>
        /// The protocols offered: the visible ones.
        /// </summary>
        public List<ProtocolSettings> GetVisibleProtocols()
        {
            return ProtocolList.Where(protocol => protocol.Visible).ToList();
        }

        /// <summary>
        /// Makes the protocol the current one; a saved protocol is remembered as the last loaded.
        /// </summary>
        public void LoadProtocol(ProtocolSettings protocol)
        {
            CurrentProtocol = protocol;
            if (protocol != null && !protocol.Temporary)
            {
                GeneralSettings.LastLoadedProtocolGUID = protocol.GuidString;
            }
        }

        /// <summary>
        /// Runs the current protocol in the current session.
        /// </summary>
        public void UpdateLoadedProtocol()
        {
            applyProtocol?.Invoke(CurrentProtocol);
        }

        public void AddProtocol(ProtocolSettings protocol)
        {
            if (protocol != null && !ContainsProtocol(ProtocolList, protocol))
            {
                ProtocolList.Add(protocol);
            }
        }

        public void RemoveProtocol(ProtocolSettings protocol)
        {
            if (protocol != null)
            {
                ProtocolList.RemoveAll(item => item.Guid == protocol.Guid);
            }
        }

        /// <summary>
        /// Puts the protocol in place of the one with its identity, or adds it.
        /// </summary>
        public void UpdateProtocol(ProtocolSettings protocol)
        {
            if (protocol == null)
            {
                return;
            }

            int index = ProtocolList.FindIndex(item => item.Guid == protocol.Guid);
            if (index >= 0)
            {
                ProtocolList[index] = protocol;
            }
            else
            {
                ProtocolList.Add(protocol);
            }

            if (CurrentProtocol != null && CurrentProtocol.Guid == protocol.Guid)
            {
                CurrentProtocol = protocol;
            }
        }

        /// <summary>
        /// Whether the list holds a protocol with the protocol's identity.
        /// </summary>
        public bool ContainsProtocol(List<ProtocolSettings> protocols, ProtocolSettings protocol)
        {
            return protocol != null && protocols.Any(item => item.Guid == protocol.Guid);
        }

        /// <summary>
        /// Whether a protocol of the same name is there already.
        /// </summary>
        public bool ProtocolExists(ProtocolSettings protocol)
        {
            return protocol != null && ProtocolList.Any(item => item.Name == protocol.Name);
        }

        /// <summary>
        /// Offers only the protocols meant for the region (or for every region).
        /// </summary>
        public void UpdateRegion(RegionCode regionCode)
        {
            region = regionCode;
            foreach (ProtocolSettings protocol in ProtocolList)
            {
                protocol.Visible = IsForRegion(protocol);
            }
        }

        /// <summary>
        /// Writes the general settings and the saved protocols (not the temporary ones) to the file.
        /// </summary>
        public void SaveSettings()
        {
            Directory.CreateDirectory(Folder);
            XmlDocument document = XmlHelper.CreateDocument("TESettings");
            GeneralSettings.SaveToXML(document.DocumentElement);
            XmlElement protocols = document.DocumentElement.AddElement("Protocols");
            foreach (ProtocolSettings protocol in ProtocolList.Where(item => !item.Temporary))
            {
                protocol.SaveToXML(protocols);
            }

            document.Save(Path.Combine(Folder, SettingsFileName));
        }

        private bool IsForRegion(ProtocolSettings protocol)
        {
            return region == RegionCode.NOT_SPECIFIED || protocol.Region == RegionCode.NOT_SPECIFIED || protocol.Region == region;
        }

        private void LoadSettings()
        {
            string path = Path.Combine(Folder, SettingsFileName);
            if (File.Exists(path))
            {
                try
                {
                    XmlDocument document = XmlHelper.Load(path);
                    XmlElement general = document.DocumentElement.SelectElements("General").FirstOrDefault();
                    if (general != null)
                    {
                        GeneralSettings.LoadFromXML(general);
                    }

                    foreach (XmlElement element in document.DocumentElement.SelectElements("Protocols/Protocol"))
                    {
                        var protocol = new ProtocolSettings(false);
                        protocol.LoadFromXML(element);
                        ProtocolList.Add(protocol);
                    }
                }
                catch (XmlException)
                {
                    ProtocolList.Clear();
                }
            }

            if (ProtocolList.Count == 0)
            {
                ProtocolList.Add(CreateScreeningProtocol());
                ProtocolList.Add(CreateDiagnosticProtocol());
            }

            CurrentProtocol = ProtocolList.FirstOrDefault(protocol => protocol.GuidString == GeneralSettings.LastLoadedProtocolGUID && protocol.Visible)
                ?? GetVisibleProtocols().FirstOrDefault();
        }

        /// <summary>
        /// A screening protocol: the centre frequency bands from 1 to 4 kHz, a pass needing 3 of
        /// them, for at most 60 seconds.
        /// </summary>
        private static ProtocolSettings CreateScreeningProtocol()
        {
            var protocol = new ProtocolSettings(false) { Name = "TE Screening" };
            var test = new TestSettings(false) { Name = "TEOAE Screening" };
            test.CreateDefault();
            test.PassReferEnable = true;
            test.EnableStopCriteria = true;
            test.MinNumberBandsToPass = 3;
            protocol.Tests.Add(test);
            return protocol;
        }

        /// <summary>
        /// A diagnostic protocol: the half octave bands from 500 Hz to 4 kHz in the long recording
        /// window, without pass/refer, for 120 seconds.
        /// </summary>
        private static ProtocolSettings CreateDiagnosticProtocol()
        {
            var protocol = new ProtocolSettings(false) { Name = "TE Diagnostic" };
            var test = new TestSettings(false)
            {
                Name = "TEOAE Diagnostic",
                BandInformation = BandInformation.HalfOctave,
                EnableStopCriteria = false,
                PassReferEnable = false,
                TestDuration = 120,
                RecordingWindowEnd = 23.0,
                WaveReproducabilityEnd = 23.0,
                EchoViewType = EchoViewType.AdvancedBandView
            };
            int[,] bands = { { 500, 710, 501, 708 }, { 710, 1000, 708, 1000 }, { 1000, 1410, 1000, 1413 }, { 1410, 2000, 1413, 1995 }, { 2000, 2820, 1995, 2818 }, { 2820, 4000, 2818, 3981 } };
            for (int i = 0; i < bands.GetLength(0); i++)
            {
                test.TestLineData.Add(new TestLineSetting
                {
                    StartFrequency = bands[i, 0],
                    EndFrequency = bands[i, 1],
                    ExactStartFrequency = bands[i, 2],
                    ExactEndFrequency = bands[i, 3],
                    MinSNR = 6
                });
            }

            protocol.Tests.Add(test);
            return protocol;
        }
    }
}
