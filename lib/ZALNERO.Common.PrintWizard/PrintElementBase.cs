using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.Logic;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// Base of the general print elements: their names, types and settings. The settings live
    /// both as an object (ElementSettings) and as the XML text the template stores
    /// (PrintSettings); SetData writes the object to the text, setting the text reads it back.
    /// </summary>
    public class PrintElementBase : UserControl
    {
        private PrintElementSettings elementSettings = new PrintElementSettings();
        private string printSettings;

        public PrintElementBase()
        {
            SetData();
        }

        /// <summary>The element's settings; call SetData after changing them.</summary>
        public PrintElementSettings ElementSettings
        {
            get { return elementSettings; }
        }

        /// <summary>The settings as XML; setting it loads them (and the font they name).</summary>
        public string PrintSettings
        {
            get
            {
                return printSettings;
            }
            set
            {
                if (value != printSettings && !string.IsNullOrEmpty(value))
                {
                    printSettings = value;
                    GetData();
                }
            }
        }

        /// <summary>The font the element prints with; null for its default.</summary>
        public Font TextFont { get; set; }

        public PageElementTypeCollection GetPrintTypes { get; private set; }

        protected PageElementTypeCollection SetPrintTypes
        {
            set { GetPrintTypes = value; }
        }

        public PageElementType PrintType { get; set; }

        public string PrintName { get; protected set; }

        public string PrintDisplayName { get; protected set; }

        /// <summary>
        /// Draws the element's border round <paramref name="bounds"/>, its corners rounded where
        /// the settings say so.
        /// </summary>
        protected void DrawBorder(Graphics g, Rectangle bounds)
        {
            using (GraphicsPath path = Shapes.GetRectanglePath(bounds, ElementSettings.RoundedCorners ? Corners.All : Corners.None, 5))
            {
                g.DrawPath(Pens.Black, path);
            }
        }

        /// <summary>
        /// Writes ElementSettings to PrintSettings.
        /// </summary>
        protected void SetData()
        {
            printSettings = Serializer.XmlSerialize(elementSettings);
        }

        private void GetData()
        {
            elementSettings = (PrintElementSettings)Serializer.XmlDeserialize(printSettings, typeof(PrintElementSettings));
            if (elementSettings.Font != null)
            {
                TextFont = Serializer.ToFont(elementSettings.Font);
            }
        }
    }
}
