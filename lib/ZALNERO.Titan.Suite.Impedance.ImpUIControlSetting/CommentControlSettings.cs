/*
 * Holds the comment view's text, and reads or writes it as the inner text of a Text child element
 * of the given element.
 */
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// The display settings of the comment view: its text.
    /// </summary>
    public class CommentControlSettings : XmlControlSettings
    {
        public string Text { get; set; } = "";

        protected override void LoadAttributes(XmlElement common)
        {
            XmlElement text = XmlHelper.SelectSingleNode(common, "Text");
            // Without a Text element, the text becomes empty rather than keeping its earlier
            // value.
            Text = text == null ? "" : text.InnerText;
        }

        protected override void SaveAttributes(XmlElement common)
        {
            // A null Text is saved as empty text.
            XmlHelper.AddElement(common, "Text", Text ?? "");
        }
    }
}
