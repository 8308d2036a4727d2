namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The manual panel of the swept probe tone test: the test is started and stopped with the start button and
    /// has no settings to change by hand, so the panel shows nothing and takes no space (as the
    /// tube and 3D panels do).
    /// </summary>
    public class ManualSweptProbeSettings : ManualUserControl
    {
        public ManualSweptProbeSettings()
        {
            Width = 250;
            controlHeight = 0;
            Visible = false;
        }
    }
}
