namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// A listener told when the impedance settings change and when a protocol is loaded.
    /// </summary>
    public interface ISettingObserver
    {
        void SettingsChanged();

        void LoadProtocol(string selectedTestName);
    }
}
