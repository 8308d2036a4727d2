using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.UI;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic;
using System.Drawing.Text;
using ZALNERO.Common.PrintWizard.Properties;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements
{
    /// <summary>
    /// General Print Element - Text
    /// </summary>
    public class Text : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Display text element type
        /// </summary>
        private const string displayText = "Text";
        /// <summary>
        /// Enter text element type
        /// </summary>
        private const string enterText = "EnterText";
        /// <summary>
        /// General Print Element
        /// </summary>
        private const string printElementName = "Text";
        /// <summary>
        /// Rotate component
        /// </summary>
        private const string rotateText = "Rotate";

        /// <summary>
        /// Dispose flag
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Initializes a new instance of the Text class
        /// </summary>
        public Text() : base()
        {
            PrintName = printElementName;
            // The header font is set before being serialized so the stored setting and the live
            // font agree from the start.
            TextFont = Fonts.Header2;
            ElementSettings.Font = ZALNERO.Common.UI.Logic.Serializer.ToString(TextFont);
            ElementSettings.Text = Resources.Text;
            SetData();

            PrintDisplayName = Resources.Text;
            SetPrintTypes = new PageElementTypeCollection(new PageElementType[] {
                new PageElementType(displayText, Resources.DisplayText, true),
                new PageElementType(enterText, Resources.EnterText, false),
                new PageElementType(rotateText, Resources.Rotate, false)});
            // Assigning through base sets the default display type without running the setter's
            // actions.
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Gets and Sets the current element print type
        /// </summary>
        /// <value>The print type.</value>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case enterText:
                            DisplayTextDialog();
                            break;
                        case rotateText:
                            // Rotation cycles 0, 90, 180, 270, then back to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the element
        /// </summary>
        /// <param name="content">contents of live page</param>
        /// <param name="control">Control to print</param>
        /// <param name="printMode">This is the print mode that will be used</param>
        public void Print(Graphics content, IControl control, PrintMode printMode)
        {
            Print(content, control, printMode == PrintMode.Print);
        }

        /// <summary>
        /// Prints the element
        /// </summary>
        /// <param name="content">contents of live page</param>
        /// <param name="control">Control to print</param>
        /// <param name="designMode">This is the print mode that will be used</param>        
        public void Print(Graphics content, IControl control, bool designMode)
        {
            // set default text rendering
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
            stringFormat.Trimming = StringTrimming.None;

            // Set text format for print
            stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            if (!ElementSettings.Wrap)
            {
                stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
            }
            stringFormat.FormatFlags |= StringFormatFlags.NoClip;
            // XOR toggles LineLimit relative to the GenericTypographic flags instead of setting
            // it.
            stringFormat.FormatFlags ^= StringFormatFlags.LineLimit;

            // Align text
            if (ElementSettings.HorizontalAlignment == (int)System.Windows.Forms.HorizontalAlignment.Center)
            {
                stringFormat.Alignment = StringAlignment.Center;
            }
            else if (ElementSettings.HorizontalAlignment == (int)System.Windows.Forms.HorizontalAlignment.Right)
            {
                stringFormat.Alignment = StringAlignment.Far;
            }
            else
            {
                stringFormat.Alignment = StringAlignment.Near;
            }
            // Unlike the session elements, text is centred vertically in its bounds.
            stringFormat.LineAlignment = StringAlignment.Center;

            // Text
            if (ElementSettings.Text != null)
            {
                // Bounds to paint into
                Rectangle bounds = Rectangle.Truncate(control.PrintBounds);
                // Bounds are adjusted for rotation before fitting, so the scaled font matches the
                // rotated area.
                Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);

                // Falls back to the same header font the constructor assigns.
                Font font = TextFont ?? Fonts.Header2;

                if (ElementSettings.FitToSize)
                {
                    // Font size is bounded between 4 and 500 while fitting the whole text into the
                    // bounds.
                    font = Shapes.ScaleFont(content, 4f, 500f, bounds.Size, ElementSettings.Text, font, stringFormat);
                }

                content.DrawString(ElementSettings.Text, font, Brushes.Black, bounds, stringFormat);
            }
        }

        /// <summary>
        /// Dispose call
        /// </summary>
        /// <param name="disposing">Disposing flag</param>
        protected override void Dispose(bool disposing)
        {
            // set flag
            disposed = true;

            // call base dispose
            base.Dispose(disposing);
        }

        /// <summary>
        /// Display text dialog
        /// </summary>
        private void DisplayTextDialog()
        {
            TextEditor textDialog = new TextEditor(ElementSettings.Text);
            if (ElementSettings.Font != null)
            {
                textDialog.TextFont = ZALNERO.Common.UI.Logic.Serializer.ToFont(ElementSettings.Font);
            }
            else
            {
                textDialog.TextFont = Fonts.Header2;
            }
            textDialog.FitToSize = ElementSettings.FitToSize;
            textDialog.Wrap = ElementSettings.Wrap;
            // The stored integer is cast to the Windows Forms alignment enum that Print compares
            // against.
            textDialog.HorizontalAlignment = (HorizontalAlignment)ElementSettings.HorizontalAlignment;

            if (textDialog.ShowDialog() == DialogResult.OK)
            {
                // TextFont is set first because the serialized font below is taken from it.
                this.TextFont = textDialog.TextFont;
                ElementSettings.Text = textDialog.EditText;
                ElementSettings.Font = ZALNERO.Common.UI.Logic.Serializer.ToString(TextFont);
                ElementSettings.FitToSize = textDialog.FitToSize;
                ElementSettings.Wrap = textDialog.Wrap;
                ElementSettings.HorizontalAlignment = (int)textDialog.HorizontalAlignment;
                SetData();
            }
        }
    }
}
