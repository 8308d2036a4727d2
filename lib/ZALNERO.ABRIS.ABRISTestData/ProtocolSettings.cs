using System;
using System.Xml;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.ABRIS.ABRISTestData
{
    /// <summary>
    /// One ABRIS screening protocol: stimulus, intensities, rejection level, stop criteria and how
    /// the test is shown. It is stored as a "Protocol" element (name with its guid, general
    /// settings, and the ABRIS test's type settings), the form the session data keeps.
    /// </summary>
    public class ProtocolSettings : IAbrisProtocolSettings
    {
        private const string TestName = "ABRIS";
        private const string XmlVersion = "1";

        // The choices the settings dialog offers: the module's defaults (ABRISConstants). No
        // part names other intensities, time limits, residual noise limits or rejection levels,
        // so none are offered; the one rejection level is unset (0), as the banner needs one.
        private static readonly int[] intensityChoices = { ABRISConstants.defaultStimulusIntensity };
        private static readonly double[] rejectionLevelChoices = { 0 };
        private static readonly int[] timeoutChoices = { ABRISConstants.defaultTimeLimit };
        private static readonly int[] residualNoiseChoices = { };

        private XmlElement restorePoint;

        /// <summary>
        /// A new user protocol with the default settings and a new guid.
        /// </summary>
        public ProtocolSettings()
        {
            LoadDefault();
            Guid = Guid.NewGuid();
        }

        public string Name { get; set; } = "";

        public string PrintTemplateID { get; set; } = "";

        public int NbFrequency1 { get; set; }

        public int NbFrequency2 { get; set; }

        public int Intensity1 { get; set; }

        public int Intensity2 { get; set; }

        public bool UseAgc { get; set; }

        public double RejectionLevel { get; set; }

        public bool AllowRejectionLevelChange { get; set; }

        public bool EnablePassRefer { get; set; }

        public bool TestSimultaniously { get; set; }

        public bool AutoStart { get; set; }

        public int TimeOutSeconds { get; set; }

        public int ResidualNoiseLimit { get; set; }

        public bool ShowEegAsCurve { get; set; }

        public bool ShowDetectionAsCurve { get; set; }

        public bool ReadOnly { get; set; }

        public bool Visible { get; set; } = true;

        public ProtocolType ProtocolType { get; set; } = ProtocolType.USER;

        /// <summary>
        /// A factory protocol is one of type FACTORY; setting it false makes the protocol a user
        /// protocol.
        /// </summary>
        public bool FactoryProtocol
        {
            get { return ProtocolType == ProtocolType.FACTORY; }
            set { ProtocolType = value ? ProtocolType.FACTORY : ProtocolType.USER; }
        }

        public Guid Guid { get; set; }

        public string GuidString => Guid.ToString();

        public string AbrisXmlVersion => XmlVersion;

        public bool IsSaved { get; set; }

        public bool IsNew { get; set; }

        public StimuliType Stimulitype { get; set; }

        public int[] IntensityChoices => intensityChoices;

        public double[] RejectionLevelChoices => rejectionLevelChoices;

        public int[] TimeoutChoices => timeoutChoices;

        public int[] ResidualNoiseChoices => residualNoiseChoices;

        /// <summary>
        /// A separate protocol with the same settings, guid, name and state flags.
        /// </summary>
        public IAbrisProtocolSettings Copy
        {
            get
            {
                var copy = new ProtocolSettings();
                copy.LoadFromXML(ToXml());
                copy.IsNew = IsNew;
                copy.IsSaved = IsSaved;
                return copy;
            }
        }

        /// <summary>
        /// Sets every test setting to its default: a click at the default intensity, no rejection
        /// level, the default time limit and no residual noise limit. Name, guid and
        /// type stay as they are.
        /// </summary>
        public void LoadDefault()
        {
            Stimulitype = StimuliType.CLICK;
            Intensity1 = ABRISConstants.defaultStimulusIntensity;
            Intensity2 = ABRISConstants.defaultStimulusIntensity;
            NbFrequency1 = 2000;
            NbFrequency2 = 4000;
            UseAgc = false;
            RejectionLevel = 0;
            AllowRejectionLevelChange = false;
            EnablePassRefer = false;
            TestSimultaniously = false;
            AutoStart = false;
            TimeOutSeconds = ABRISConstants.defaultTimeLimit;
            ResidualNoiseLimit = 0;
            ShowEegAsCurve = true;
            ShowDetectionAsCurve = true;
            ReadOnly = false;
            PrintTemplateID = "";
        }

        public void Restorepoint()
        {
            restorePoint = ToXml();
        }

        /// <summary>
        /// Returns to the settings recorded by the last Restorepoint; without one nothing changes.
        /// </summary>
        public void Restore()
        {
            if (restorePoint != null)
            {
                LoadFromXML(restorePoint);
            }
        }

        /// <summary>
        /// Reads a "Protocol" element; settings it lacks keep their defaults.
        /// </summary>
        public void LoadFromXML(XmlElement element)
        {
            LoadDefault();
            var nameElement = XmlHelper.SelectSingleNode(element, "ProtocolName");
            Name = nameElement?.InnerText ?? "";
            Guid guid;
            if (nameElement != null && Guid.TryParse(nameElement.GetAttribute("guid"), out guid))
            {
                Guid = guid;
            }

            ReadOnly = element.ReadValue("Settings/ReadOnly", false);
            PrintTemplateID = element.ReadValue("Settings/PrintTemplateID", "");
            Visible = element.ReadValue("Settings/Visible", true);
            ProtocolType = element.ReadValue("Settings/ProtocolType", ProtocolType.USER);

            var typeSettings = XmlHelper.SelectSingleNode(element, "Test/Settings/TypeSettings/" + TestName);
            if (typeSettings == null)
            {
                return;
            }

            Stimulitype = typeSettings.ReadValue("Stimulitype", Stimulitype);
            Intensity1 = typeSettings.ReadValue("Intensity", Intensity1);
            Intensity2 = typeSettings.ReadValue("Intensity2", Intensity1);
            NbFrequency1 = typeSettings.ReadValue("NbFrequency1", NbFrequency1);
            NbFrequency2 = typeSettings.ReadValue("NbFrequency2", NbFrequency2);
            UseAgc = typeSettings.ReadValue("UseAGC", UseAgc);
            RejectionLevel = typeSettings.ReadValue("InputLevel", RejectionLevel);
            AllowRejectionLevelChange = typeSettings.ReadValue("AllowInputLevelChange", AllowRejectionLevelChange);
            EnablePassRefer = typeSettings.ReadValue("EnablePassRefer", EnablePassRefer);
            TestSimultaniously = typeSettings.ReadValue("TestSimultaniously", TestSimultaniously);
            AutoStart = typeSettings.ReadValue("AutoStart", AutoStart);
            TimeOutSeconds = typeSettings.ReadValue("TimeOutSec", TimeOutSeconds);
            ResidualNoiseLimit = typeSettings.ReadValue("ResidualNoise", ResidualNoiseLimit);
            ShowEegAsCurve = typeSettings.ReadValue("ShowEEGAsCurve", ShowEegAsCurve);
            ShowDetectionAsCurve = typeSettings.ReadValue("ShowDetectionAsCurve", ShowDetectionAsCurve);
        }

        /// <summary>
        /// Writes the protocol as a "Protocol" element under the parent, which gets the format's
        /// version.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            parent.AddAttribute("Version", XmlVersion);
            var protocol = parent.AddElement("Protocol");
            protocol.AddElement("ProtocolName", Name).AddAttribute("guid", GuidString);
            var settings = protocol.AddElement("Settings");
            settings.WriteValue("ReadOnly", ReadOnly);
            settings.AddElement("PrintTemplateID", PrintTemplateID);
            settings.WriteValue("Visible", Visible);
            settings.WriteValue("ProtocolType", ProtocolType);
            var test = protocol.AddElement("Test");
            test.AddElement("TestName", TestName);
            var typeSettings = test.AutoGetElement("Settings/TypeSettings/" + TestName);
            typeSettings.WriteValue("Stimulitype", Stimulitype);
            typeSettings.WriteValue("Intensity", Intensity1);
            typeSettings.WriteValue("Intensity2", Intensity2);
            typeSettings.WriteValue("NbFrequency1", NbFrequency1);
            typeSettings.WriteValue("NbFrequency2", NbFrequency2);
            typeSettings.WriteValue("UseAGC", UseAgc);
            typeSettings.WriteValue("InputLevel", RejectionLevel);
            typeSettings.WriteValue("AllowInputLevelChange", AllowRejectionLevelChange);
            typeSettings.WriteValue("EnablePassRefer", EnablePassRefer);
            typeSettings.WriteValue("TestSimultaniously", TestSimultaniously);
            typeSettings.WriteValue("AutoStart", AutoStart);
            typeSettings.WriteValue("TimeOutSec", TimeOutSeconds);
            typeSettings.WriteValue("ResidualNoise", ResidualNoiseLimit);
            typeSettings.WriteValue("ShowEEGAsCurve", ShowEegAsCurve);
            typeSettings.WriteValue("ShowDetectionAsCurve", ShowDetectionAsCurve);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The protocol's "Protocol" element in a document of its own.
        /// </summary>
        private XmlElement ToXml()
        {
            var document = XmlHelper.CreateDocument("Settings");
            SaveToXML(document.DocumentElement);
            return XmlHelper.SelectSingleNode(document.DocumentElement, "Protocol");
        }
    }
}
