namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// An audiometry protocol: the test settings a session runs with.
    /// </summary>
    public class Protocol
    {
        /// <summary>
        /// The tone test settings (the defaults until loaded).
        /// </summary>
        public ToneSetup ToneSettings { get; } = new ToneSetup();
    }
}
