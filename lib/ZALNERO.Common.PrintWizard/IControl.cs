using System.Drawing;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The place on a page that a print element is given to draw into.
    /// </summary>
    public interface IControl
    {
        /// <summary>The element's area on the page, in the page's units (1/100 inch).</summary>
        RectangleF PrintBounds { get; }
    }
}
