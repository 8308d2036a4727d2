namespace ZALNERO.Common.XmlTools
{
    /// <summary>
    /// An object that writes itself under a parent element and reads itself back from the element it wrote.
    /// </summary>
    public interface XmlInterface
    {
        void LoadFromXML(System.Xml.XmlElement element);
        void SaveToXML(System.Xml.XmlElement parent);
    }
}
