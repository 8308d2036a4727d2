using System.Drawing;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// An element that can be placed on a print template and draws itself on a page.
    /// </summary>
    public interface IPrintable
    {
        /// <summary>The element's settings as XML text, as stored in the template.</summary>
        string PrintSettings { get; set; }

        /// <summary>The element's types: the first is how it shows, the others are actions (rotate, format ...).</summary>
        PageElementTypeCollection GetPrintTypes { get; }

        /// <summary>The current type; setting an action type runs that action.</summary>
        PageElementType PrintType { get; set; }

        /// <summary>The element's name in the wizard's list.</summary>
        string PrintDisplayName { get; }

        /// <summary>Draws the element into <paramref name="control"/>'s bounds.</summary>
        void Print(Graphics content, IControl control, PrintMode printMode);
    }
}
