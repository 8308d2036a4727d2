using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// The DPOAE protocols of the suite, kept in "Protocols.xml" under the module's data path, and
    /// the protocol each ear uses now (which may be a temporary edit of one of them). Without a
    /// protocol file the module starts with its factory protocols: a DP-gram and a DP I/O.
    /// </summary>
    public class ProtocolSettingsCollection
    {
        private const string FileName = "Protocols.xml";

        private static ProtocolSettingsCollection instance;

        private ProtocolSettings rightProtocol;

        private ProtocolSettings leftProtocol;

        public ProtocolSettingsCollection()
        {
            Protocols = new List<ProtocolSettings>();
            GlobalProtocolSettings = new GlobalProtocolSettings();
        }

        /// <summary>
        /// The collection, read from the module's data path on first use.
        /// </summary>
        public static ProtocolSettingsCollection Instance(SuiteID suiteId)
        {
            return instance ?? (instance = Load(suiteId));
        }

        /// <summary>
        /// All protocols, hidden ones included.
        /// </summary>
        public List<ProtocolSettings> Protocols { get; set; }

        public Guid LastActiveProtocol { get; set; }

        public GlobalProtocolSettings GlobalProtocolSettings { get; set; }

        /// <summary>
        /// All protocols, hidden ones included.
        /// </summary>
        [XmlIgnore]
        public List<ProtocolSettings> AllProtocols => Protocols;

        /// <summary>
        /// The Guids of the protocols not shown in the protocol list.
        /// </summary>
        [XmlIgnore]
        public List<Guid> HiddenProtocols => Protocols.Where(protocol => !protocol.Visible).Select(protocol => protocol.Guid).ToList();

        /// <summary>
        /// The protocol the ear uses now: the left ear's for Left, the right ear's otherwise.
        /// </summary>
        public ProtocolSettings GetProtocolSettings(EarSide side)
        {
            EnsureCurrentProtocols();
            return side == EarSide.Left ? leftProtocol : rightProtocol;
        }

        /// <summary>
        /// Sets the protocol the ear uses (both ears for Both).
        /// </summary>
        public void SetProtocolSettings(ProtocolSettings protocol, EarSide side)
        {
            if (side != EarSide.Left)
            {
                rightProtocol = protocol;
            }

            if (side != EarSide.Right)
            {
                leftProtocol = protocol;
            }
        }

        /// <summary>
        /// A list holding the ear's current protocol alone.
        /// </summary>
        public List<ProtocolSettings> GetCurrentProtocol(EarSide side)
        {
            var current = GetProtocolSettings(side);
            return current == null ? new List<ProtocolSettings>() : new List<ProtocolSettings> { current };
        }

        /// <summary>
        /// The shown protocols by name, with the ear's current protocol in place of the one it is
        /// a temporary edit of.
        /// </summary>
        public List<ProtocolSettings> GetAllProtocols(EarSide side)
        {
            List<ProtocolSettings> protocols = VisibleProtocols().ToList();
            ProtocolSettings current = GetProtocolSettings(side);
            if (current != null && current.Temporary)
            {
                int index = protocols.FindIndex(protocol => protocol.Guid == current.Guid);
                if (index >= 0)
                {
                    protocols[index] = current;
                }
                else
                {
                    protocols.Add(current);
                }
            }

            return protocols;
        }

        /// <summary>
        /// The shown protocols by name, for the protocol list.
        /// </summary>
        public BindingList<ProtocolSettings> GetStandardProtocolBindingList()
        {
            return new BindingList<ProtocolSettings>(VisibleProtocols().ToList());
        }

        /// <summary>
        /// Copies of the shown protocols, by name, for editing.
        /// </summary>
        public List<ProtocolSettings> GetVisibleProtocolsListClone()
        {
            return VisibleProtocols().Select(protocol => (ProtocolSettings)protocol.Clone()).ToList();
        }

        /// <summary>
        /// The protocol with the name, or null.
        /// </summary>
        public ProtocolSettings GetNamedProtocolSettings(string name)
        {
            return Protocols.FirstOrDefault(protocol => protocol.Name == name);
        }

        /// <summary>
        /// The protocol with the Guid, or null.
        /// </summary>
        public ProtocolSettings FindProtocolByGuid(Guid guid)
        {
            return Protocols.FirstOrDefault(protocol => protocol.Guid == guid);
        }

        /// <summary>
        /// The protocol last chosen, or null.
        /// </summary>
        public ProtocolSettings GetLastSelectedSettings()
        {
            return FindProtocolByGuid(LastActiveProtocol);
        }

        /// <summary>
        /// Remembers the protocol as the last chosen one and saves.
        /// </summary>
        public void UpdateLastActiveProtocol(Guid guid)
        {
            LastActiveProtocol = guid;
            Save();
        }

        /// <summary>
        /// Whether the list holds the protocol (the same Guid).
        /// </summary>
        public bool ContainsProtocol(List<ProtocolSettings> protocols, ProtocolSettings protocol)
        {
            return protocols.Any(item => item.Guid == protocol.Guid);
        }

        /// <summary>
        /// Whether another protocol (another Guid) has the name, compared without case.
        /// </summary>
        public bool CheckProtocolNameExist(string name, Guid guid)
        {
            string trimmed = name.Trim();
            return Protocols.Any(protocol => protocol.Guid != guid && string.Equals(protocol.Name.Trim(), trimmed, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes the protocols to the protocol file; false when it cannot be written.
        /// </summary>
        public bool Save()
        {
            try
            {
                string path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var serializer = new XmlSerializer(typeof(ProtocolSettingsCollection));
                using (var writer = new StreamWriter(path))
                {
                    serializer.Serialize(writer, this);
                }

                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException)
            {
                return false;
            }
        }

        private static string FilePath => Path.Combine(DpSettingsDefaultValues.ModuleDataPath ?? string.Empty, FileName);

        private IEnumerable<ProtocolSettings> VisibleProtocols()
        {
            return Protocols.Where(protocol => protocol.Visible).OrderBy(protocol => protocol.Name, StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Each ear starts on the last chosen shown protocol, or the first shown one.
        /// </summary>
        private void EnsureCurrentProtocols()
        {
            if (rightProtocol != null && leftProtocol != null)
            {
                return;
            }

            ProtocolSettings start = GetLastSelectedSettings();
            if (start == null || !start.Visible)
            {
                start = VisibleProtocols().FirstOrDefault() ?? Protocols.FirstOrDefault();
            }

            rightProtocol = rightProtocol ?? start;
            leftProtocol = leftProtocol ?? start;
        }

        private static ProtocolSettingsCollection Load(SuiteID suiteId)
        {
            ProtocolSettingsCollection collection = null;
            if (File.Exists(FilePath))
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(ProtocolSettingsCollection));
                    using (var reader = new StreamReader(FilePath))
                    {
                        collection = serializer.Deserialize(reader) as ProtocolSettingsCollection;
                    }
                }
                catch (Exception exception) when (exception is InvalidOperationException || exception is XmlException || exception is IOException)
                {
                    collection = null;
                }
            }

            if (collection == null || collection.Protocols.Count == 0)
            {
                collection = new ProtocolSettingsCollection();
                collection.Protocols.AddRange(FactoryProtocols(suiteId));
                collection.LastActiveProtocol = collection.Protocols[0].Guid;
            }

            foreach (ProtocolSettings protocol in collection.Protocols)
            {
                protocol.CompatibilityUpdateSettings();
            }

            collection.GlobalProtocolSettings = collection.GlobalProtocolSettings ?? new GlobalProtocolSettings();
            return collection;
        }

        /// <summary>
        /// The protocols the module comes with: a DP-gram at 65/55 dB SPL over 1.5 to 6 kHz (with
        /// the pass/refer rule, four of six points, in the screener suite) and a DP I/O at 2 kHz
        /// from 35 to 65 dB SPL.
        /// </summary>
        private static IEnumerable<ProtocolSettings> FactoryProtocols(SuiteID suiteId)
        {
            var gram = new TestSettings(TestType.DpGram) { TestName = "DP-Gram" };
            foreach (int f2 in new[] { 1500, 2000, 3000, 4000, 5000, 6000 })
            {
                gram.CommonSettings.Frequencies.Add(new Frequency { Value = f2 });
            }

            gram.CommonSettings.StopCondition |= StopCondition.ResidualNoiseCondition;
            gram.CommonSettings.MinPasses = 4;
            gram.CommonSettings.EnablePassRefer = suiteId == SuiteID.Screener;

            var io = new TestSettings(TestType.DpIo) { TestName = "DP-IO" };
            io.CommonSettings.Frequency = new Frequency { Value = 2000 };
            foreach (int l1 in new[] { 35, 40, 45, 50, 55, 60, 65 })
            {
                io.CommonSettings.Levels.Add(new Level { Value = l1 });
            }

            yield return new ProtocolSettings { Name = "DPOAE 1.5-6 kHz", FactoryProtocol = true, Tests = { gram } };
            yield return new ProtocolSettings { Name = "DP I/O 2 kHz", FactoryProtocol = true, Tests = { io } };
        }
    }
}
