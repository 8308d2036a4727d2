using System.Xml;

namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// A speech point of an automated (AMTAS) test: read like any speech point, and saved with the
    /// "AmtasSpeechPoint" attribute that makes SpeechPoint.CreateFromXml read it back as one.
    /// </summary>
    public class AmtasSpeechPoint : SpeechPoint
    {
        public AmtasSpeechPoint(XmlElement root)
            : base(root)
        {
            RootElementAttributeDecorator = element => element.SetAttribute("AmtasSpeechPoint", "true");
        }
    }
}
