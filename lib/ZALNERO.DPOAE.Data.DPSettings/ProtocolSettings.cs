using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// A DPOAE protocol: its tests, in the order they run, and how it may be used (factory,
    /// read-only, temporary edit, shown in the protocol list). Saved as XML in the protocol file,
    /// in exported protocol files and with each session.
    /// </summary>
    public class ProtocolSettings : ICloneable
    {
        public ProtocolSettings()
        {
            Guid = System.Guid.NewGuid();
            Name = string.Empty;
            Tests = new List<TestSettings>();
            Visible = true;
            Region = RegionCode.NotAvailable;
            GeneralProtocolSettings = new GeneralProtocolSettings();
        }

        public Guid Guid { get; set; }

        public string Name { get; set; }

        public List<TestSettings> Tests { get; set; }

        /// <summary>
        /// Whether the protocol is offered in the protocol list.
        /// </summary>
        public bool Visible { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// A protocol the module comes with; it cannot be changed or deleted.
        /// </summary>
        public bool FactoryProtocol { get; set; }

        /// <summary>
        /// The region the protocol was made for.
        /// </summary>
        public RegionCode Region { get; set; }

        public GeneralProtocolSettings GeneralProtocolSettings { get; set; }

        /// <summary>
        /// A protocol made in the protocol setup and not saved yet.
        /// </summary>
        [XmlIgnore]
        public bool IsNew { get; set; }

        /// <summary>
        /// A temporary edit of a protocol, used for the current session only.
        /// </summary>
        [XmlIgnore]
        public bool Temporary
        {
            get => GeneralProtocolSettings.Temporary;
            set => GeneralProtocolSettings.Temporary = value;
        }

        /// <summary>
        /// The print template the protocol's sessions print with.
        /// </summary>
        [XmlIgnore]
        public string PrintTemplateID
        {
            get => GeneralProtocolSettings.PrintTemplateID ?? string.Empty;
            set => GeneralProtocolSettings.PrintTemplateID = value;
        }

        /// <summary>
        /// A deep copy with the same Guid.
        /// </summary>
        public object Clone()
        {
            var copy = (ProtocolSettings)MemberwiseClone();
            copy.Tests = Tests.Select(test => (TestSettings)test.Clone()).ToList();
            copy.GeneralProtocolSettings = GeneralProtocolSettings.Clone();
            return copy;
        }

        /// <summary>
        /// The protocol as XML.
        /// </summary>
        public string GetXml()
        {
            var serializer = new XmlSerializer(typeof(ProtocolSettings));
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Fills in what a protocol written by an older version may lack: the general settings,
        /// each test's settings and point lists, and the points' Guids.
        /// </summary>
        public void CompatibilityUpdateSettings()
        {
            if (GeneralProtocolSettings == null)
            {
                GeneralProtocolSettings = new GeneralProtocolSettings();
            }

            if (Tests == null)
            {
                Tests = new List<TestSettings>();
            }

            foreach (TestSettings test in Tests)
            {
                if (test.CommonSettings == null)
                {
                    test.CommonSettings = new CommonSettings();
                }

                CommonSettings settings = test.CommonSettings;
                settings.Levels = settings.Levels ?? new List<Level>();
                settings.Frequencies = settings.Frequencies ?? new List<Frequency>();
                settings.Level = settings.Level ?? new Level { Value = 65 };
                settings.Frequency = settings.Frequency ?? new Frequency { Value = 2000 };
                foreach (Frequency frequency in settings.Frequencies.Concat(new[] { settings.Frequency }))
                {
                    if (string.IsNullOrEmpty(frequency.Guid))
                    {
                        frequency.Guid = System.Guid.NewGuid().ToString();
                    }
                }

                foreach (Level level in settings.Levels.Concat(new[] { settings.Level }))
                {
                    if (string.IsNullOrEmpty(level.Guid))
                    {
                        level.Guid = System.Guid.NewGuid().ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The same protocol: the same Guid.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ProtocolSettings other && other.Guid == Guid;
        }

        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }

        /// <summary>
        /// The name, as the protocol lists show it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
