namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The manual panel of the perforated eustachian tube test: the test is started and stopped with the start button and
    /// has no settings to change by hand, so the panel shows nothing and takes no space (as the
    /// tube and 3D panels do).
    /// </summary>
    public class ManualETF2Settings : ManualUserControl
    {
        public ManualETF2Settings()
        {
            Width = 250;
            controlHeight = 0;
            Visible = false;
        }
    }
}
