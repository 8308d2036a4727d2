namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// Screen settings kept with the protocols: how far the session list is expanded.
    /// </summary>
    public class GlobalProtocolSettings
    {
        public GlobalProtocolSettings()
        {
            SidePanelExpandPosition = 150;
        }

        /// <summary>
        /// The session list's height now (0 collapsed).
        /// </summary>
        public int SidePanelPosition { get; set; }

        /// <summary>
        /// The session list's height when expanded.
        /// </summary>
        public int SidePanelExpandPosition { get; set; }
    }
}
