using System.Drawing;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// One element placed on a template: its type, page, place and settings.
    /// </summary>
    public class PrintTemplateElement
    {
        /// <summary>The full name of the element's type.</summary>
        public string TypeName { get; set; }

        /// <summary>The page it is on, from 1.</summary>
        public int Page { get; set; } = 1;

        /// <summary>Its place on the page, in 1/100 inch.</summary>
        public Rectangle Bounds { get; set; }

        /// <summary>The element's PrintSettings.</summary>
        public string Settings { get; set; }
    }
}
