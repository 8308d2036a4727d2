namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// The display settings of one test view control, written into the view's layout.
    /// </summary>
    public interface ControlSettings
    {
        void SaveToXML(System.Xml.XmlElement parent);
    }
}
