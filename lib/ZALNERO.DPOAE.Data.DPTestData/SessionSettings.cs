using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// A session's protocol settings and the report written for it.
    /// </summary>
    public class SessionSettings
    {
        public SessionSettings()
        {
            Settings = new GeneralProtocolSettings();
            Report = string.Empty;
        }

        public GeneralProtocolSettings Settings { get; set; }

        public string Report { get; set; }
    }
}
