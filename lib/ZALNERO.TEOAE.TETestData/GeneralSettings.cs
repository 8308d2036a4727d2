using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// The TE module's own settings: the last protocol, the side panel, the norm data shown, and
    /// whether the user guide opens on start.
    /// </summary>
    public class GeneralSettings
    {
        public GeneralSettings()
        {
            LastLoadedProtocolGUID = string.Empty;
            SidePanelPosition = 100;
            SidePanelExpandPosition = 100;
            NormCategory = NormCategory.None;
            UpperNormDataLimit = NormDataSettings.UpperPercentile95;
            LowerNormDataLimit = NormDataSettings.LowerPercentile5;
        }

        /// <summary>
        /// The protocol loaded last, loaded again on start.
        /// </summary>
        public string LastLoadedProtocolGUID { get; set; }

        /// <summary>
        /// The height of the session list; 0 when it is collapsed.
        /// </summary>
        public int SidePanelPosition { get; set; }

        /// <summary>
        /// The height the session list expands to.
        /// </summary>
        public int SidePanelExpandPosition { get; set; }

        public bool ShowIntroductionDialog { get; set; }

        /// <summary>
        /// The group whose norm data is drawn with the results.
        /// </summary>
        public NormCategory NormCategory { get; set; }

        public NormDataSettings UpperNormDataLimit { get; set; }

        public NormDataSettings LowerNormDataLimit { get; set; }

        /// <summary>
        /// Whether sessions are saved without asking.
        /// </summary>
        public bool ForcedSaving { get; set; }

        /// <summary>
        /// Writes the settings as a General element of the parent.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            XmlElement general = parent.AddElement("General");
            general.WriteValue("LastLoadedProtocolGUID", LastLoadedProtocolGUID);
            general.WriteValue("SidePanelPosition", SidePanelPosition);
            general.WriteValue("SidePanelExpandPosition", SidePanelExpandPosition);
            general.WriteValue("ShowIntroductionDialog", ShowIntroductionDialog);
            general.WriteValue("NormCategory", NormCategory);
            general.WriteValue("UpperNormDataLimit", UpperNormDataLimit);
            general.WriteValue("LowerNormDataLimit", LowerNormDataLimit);
            general.WriteValue("ForcedSaving", ForcedSaving);
        }

        /// <summary>
        /// Reads settings written by SaveToXML; missing values keep their defaults.
        /// </summary>
        public void LoadFromXML(XmlElement general)
        {
            LastLoadedProtocolGUID = general.ReadValue("LastLoadedProtocolGUID", LastLoadedProtocolGUID);
            SidePanelPosition = general.ReadValue("SidePanelPosition", SidePanelPosition);
            SidePanelExpandPosition = general.ReadValue("SidePanelExpandPosition", SidePanelExpandPosition);
            ShowIntroductionDialog = general.ReadValue("ShowIntroductionDialog", ShowIntroductionDialog);
            NormCategory = general.ReadValue("NormCategory", NormCategory);
            UpperNormDataLimit = general.ReadValue("UpperNormDataLimit", UpperNormDataLimit);
            LowerNormDataLimit = general.ReadValue("LowerNormDataLimit", LowerNormDataLimit);
            ForcedSaving = general.ReadValue("ForcedSaving", ForcedSaving);
        }
    }
}
