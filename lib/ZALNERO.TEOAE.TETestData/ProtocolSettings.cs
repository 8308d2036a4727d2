using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// A TE protocol: a named list of tests run one after the other, with what the suite needs to
    /// know of it (identity, visibility, read-only state, print template, region).
    /// </summary>
    public class ProtocolSettings
    {
        /// <summary>
        /// A new, empty protocol; a session protocol is the one a stored session was measured with.
        /// </summary>
        public ProtocolSettings(bool isSessionProtocol)
        {
            IsSessionprotocol = isSessionProtocol;
            Name = string.Empty;
            Guid = Guid.NewGuid();
            Tests = new List<TestSettings>();
            Visible = true;
            PrintTemplateID = string.Empty;
            Region = RegionCode.NOT_SPECIFIED;
            type = ProtocolType.PROTOCOL_NONE;
        }

        public string Name { get; set; }

        public Guid Guid { get; set; }

        public string GuidString
        {
            get { return Guid.ToString(); }
        }

        public List<TestSettings> Tests { get; private set; }

        /// <summary>
        /// A protocol made for the current session only; it is never saved.
        /// </summary>
        public bool Temporary { get; set; }

        /// <summary>
        /// A read-only protocol can be run but not changed.
        /// </summary>
        public bool ReadOnly { get; set; }

        public bool isReadOnly
        {
            get { return ReadOnly; }
            set { ReadOnly = value; }
        }

        /// <summary>
        /// Whether the protocol may run on the hand-held unit.
        /// </summary>
        public bool IsHHUCompatible { get; set; }

        /// <summary>
        /// Whether the protocol is offered in the protocol list.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// A protocol made in the setup and not saved yet.
        /// </summary>
        public bool IsNew { get; set; }

        public bool IsSessionprotocol { get; set; }

        /// <summary>
        /// The region the protocol is meant for; NOT_SPECIFIED for all.
        /// </summary>
        public RegionCode Region { get; set; }

        /// <summary>
        /// The print template the protocol's sessions are printed with.
        /// </summary>
        public string PrintTemplateID { get; set; }

        public ProtocolType type { get; set; }

        /// <summary>
        /// A protocol can run when it has tests and every test has bands.
        /// </summary>
        public bool IsValid
        {
            get { return Tests.Count > 0 && Tests.All(test => test.TestLineData.Count > 0); }
        }

        /// <summary>
        /// A copy with copies of the tests and the same identity.
        /// </summary>
        public ProtocolSettings Copy
        {
            get
            {
                var copy = (ProtocolSettings)MemberwiseClone();
                copy.Tests = Tests.Select(test => test.Copy).ToList();
                return copy;
            }
        }

        /// <summary>
        /// Whether the other protocol is this one: the same identity and name.
        /// </summary>
        public bool IsEqual(ProtocolSettings other)
        {
            return other != null && other.Guid == Guid && other.Name == Name;
        }

        /// <summary>
        /// Whether the protocol's tests can run in the suite: at most the bands the instrument
        /// evaluates, one of the two recording windows, and a pass/refer result in screening suites.
        /// </summary>
        public bool HasCompatibleSettings(SuiteID suiteId)
        {
            return Tests.All(test => test.TestLineData.Count <= TEConstants.MaxBandCount
                && (test.RecordingWindowEnd == 12.5 || test.RecordingWindowEnd == 23.0)
                && (suiteId != SuiteID.Screener || test.PassReferEnable));
        }

        /// <summary>
        /// Makes the tests runnable in the suite: bands beyond the instrument's number are dropped,
        /// the recording window becomes the nearer of the two windows, and screening suites get a
        /// pass/refer result.
        /// </summary>
        public void CompatibilityUpdateSettings(SuiteID suiteId)
        {
            foreach (TestSettings test in Tests)
            {
                if (test.TestLineData.Count > TEConstants.MaxBandCount)
                {
                    test.TestLineData.RemoveRange(TEConstants.MaxBandCount, test.TestLineData.Count - TEConstants.MaxBandCount);
                }

                if (test.MinNumberBandsToPass > test.TestLineData.Count)
                {
                    test.MinNumberBandsToPass = Math.Max(1, test.TestLineData.Count);
                }

                if (test.RecordingWindowEnd != 12.5 && test.RecordingWindowEnd != 23.0)
                {
                    double end = test.RecordingWindowEnd <= 17.75 ? 12.5 : 23.0;
                    test.RecordingWindowEnd = end;
                    test.WaveReproducabilityEnd = Math.Min(test.WaveReproducabilityEnd, end);
                }

                if (suiteId == SuiteID.Screener && !test.PassReferEnable)
                {
                    test.EnableStopCriteria = true;
                    test.PassReferEnable = true;
                }
            }
        }

        /// <summary>
        /// Writes the protocol as a Protocol element of the parent.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            XmlElement protocol = parent.AddElement("Protocol");
            protocol.WriteValue("@Guid", GuidString);
            protocol.WriteValue("Name", Name);
            protocol.WriteValue("ReadOnly", ReadOnly);
            protocol.WriteValue("HHUCompatible", IsHHUCompatible);
            protocol.WriteValue("Visible", Visible);
            protocol.WriteValue("Region", Region);
            protocol.WriteValue("PrintTemplateID", PrintTemplateID);
            protocol.WriteValue("Type", type);
            XmlElement tests = protocol.AddElement("Tests");
            foreach (TestSettings test in Tests)
            {
                test.SaveToXML(tests);
            }
        }

        /// <summary>
        /// Reads a protocol written by SaveToXML; its tests are session tests when the protocol is.
        /// </summary>
        public void LoadFromXML(XmlElement protocol)
        {
            Guid guid;
            if (Guid.TryParse(protocol.ReadValue("@Guid", string.Empty), out guid))
            {
                Guid = guid;
            }

            Name = protocol.ReadValue("Name", Name);
            ReadOnly = protocol.ReadValue("ReadOnly", ReadOnly);
            IsHHUCompatible = protocol.ReadValue("HHUCompatible", IsHHUCompatible);
            Visible = protocol.ReadValue("Visible", Visible);
            Region = protocol.ReadValue("Region", Region);
            PrintTemplateID = protocol.ReadValue("PrintTemplateID", PrintTemplateID);
            type = protocol.ReadValue("Type", type);
            Tests.Clear();
            foreach (XmlElement element in protocol.SelectElements("Tests/Test"))
            {
                var test = new TestSettings(IsSessionprotocol);
                test.LoadFromXML(element);
                Tests.Add(test);
            }
        }
    }
}
