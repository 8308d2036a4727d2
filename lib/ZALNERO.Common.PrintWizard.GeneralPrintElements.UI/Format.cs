/*
 * Shows a dialog with a font row followed by four full-width check boxes, each exposed as a bool
 * property that reads and writes the box directly. Two further properties turn the fit-to-size and
 * wrap boxes on or off without changing whether they are ticked.
 */
namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// Dialog for an element's font, border, corners, fitting and wrapping.
    /// </summary>
    public class Format : ElementDialog
    {
        private readonly System.Windows.Forms.CheckBox borderBox;
        private readonly System.Windows.Forms.CheckBox roundedCornersBox;
        private readonly System.Windows.Forms.CheckBox fitToSizeBox;
        private readonly System.Windows.Forms.CheckBox textWrapBox;

        public Format()
        {
            // The font row comes first, so the four options appear beneath it in the order they
            // are added here.
            AddFontRow();
            borderBox = AddCheckBox(Properties.Resources.Border);
            roundedCornersBox = AddCheckBox(Properties.Resources.RoundedCorners);
            fitToSizeBox = AddCheckBox(Properties.Resources.FitToSize);
            textWrapBox = AddCheckBox(Properties.Resources.TextWrap);
        }

        public bool Border
        {
            get { return borderBox.Checked; }
            set { borderBox.Checked = value; }
        }

        public bool RoundedCorners
        {
            get { return roundedCornersBox.Checked; }
            set { roundedCornersBox.Checked = value; }
        }

        public bool FitToSize
        {
            get { return fitToSizeBox.Checked; }
            set { fitToSizeBox.Checked = value; }
        }

        public bool TextWrap
        {
            get { return textWrapBox.Checked; }
            set { textWrapBox.Checked = value; }
        }

        /// <summary>Whether the fit-to-size option can be changed.</summary>
        public bool EnableFitToSize
        {
            // A disabled box keeps its tick, so FitToSize still reports it even when the user
            // cannot change it.
            get { return fitToSizeBox.Enabled; }
            set { fitToSizeBox.Enabled = value; }
        }

        /// <summary>Whether the wrap option can be changed.</summary>
        public bool EnableTextWrap
        {
            get { return textWrapBox.Enabled; }
            set { textWrapBox.Enabled = value; }
        }
    }
}
