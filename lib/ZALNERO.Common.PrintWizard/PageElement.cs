using System.Drawing;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// A print element in its place on a page, as the element is handed it to draw into.
    /// </summary>
    public class PageElement : IControl
    {
        public PageElement(IPrintable printable, PrintTemplateElement templateElement)
        {
            Printable = printable;
            TemplateElement = templateElement;
        }

        public IPrintable Printable { get; }

        /// <summary>The template's entry for the element: page, place and settings.</summary>
        public PrintTemplateElement TemplateElement { get; }

        public RectangleF PrintBounds
        {
            get { return TemplateElement.Bounds; }
        }
    }
}
