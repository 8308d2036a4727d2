using ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The settings of a print element, stored in the template as XML.
    /// </summary>
    public class PrintElementSettings
    {
        /// <summary>Text the element prints.</summary>
        public string Text { get; set; }

        /// <summary>The font, as written by ZALNERO.Common.UI.Logic.Serializer.ToString; null for the element's default.</summary>
        public string Font { get; set; }

        /// <summary>A System.Windows.Forms.HorizontalAlignment, as its number.</summary>
        public int HorizontalAlignment { get; set; }

        /// <summary>Turn of the element in degrees: 0, 90, 180 or 270.</summary>
        public int Rotation { get; set; }

        public bool Border { get; set; }

        public bool RoundedCorners { get; set; }

        /// <summary>The text's font grows or shrinks to fill the element.</summary>
        public bool FitToSize { get; set; }

        /// <summary>Long lines of text wrap.</summary>
        public bool Wrap { get; set; }

        /// <summary>The modules whose sessions the element prints: a Modules bit mask.</summary>
        public int Modules { get; set; }

        public DateTimeFormat DateTimeFormat { get; set; }

        /// <summary>The culture name dates are written in, when UseCurrentCulture is off.</summary>
        public string CultureInfo { get; set; }

        public bool UseCurrentCulture { get; set; }
    }
}
