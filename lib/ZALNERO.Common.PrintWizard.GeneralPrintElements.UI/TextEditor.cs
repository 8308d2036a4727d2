/*
 * Presents a dialog for a text element's text, font, alignment, fit-to-size and wrap, built from
 * the shared dialog's rows. The text only comes in through the constructor and is read back
 * through EditText. The other settings are read and written through properties that pass straight
 * through to their controls.
 */
using System;
using System.Windows.Forms;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// Dialog to write a text element's text and choose its font, alignment, fitting and
    /// wrapping.
    /// </summary>
    public class TextEditor : ElementDialog
    {
        private readonly System.Windows.Forms.TextBox textBox;
        private readonly System.Windows.Forms.ComboBox alignmentBox;
        private readonly System.Windows.Forms.CheckBox fitToSizeBox;
        private readonly System.Windows.Forms.CheckBox wrapBox;

        public TextEditor(string text)
        {
            Text = Properties.Resources.EnterText;
            // A null text starts the box empty.
            textBox = AddRow(Properties.Resources.Text, new System.Windows.Forms.TextBox { Multiline = true, AcceptsReturn = true, Width = 300, Height = 100, ScrollBars = ScrollBars.Vertical, Text = text ?? string.Empty });
            AddFontRow();
            alignmentBox = AddRow(Properties.Resources.Alignment, new System.Windows.Forms.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            alignmentBox.Items.AddRange(new object[] { HorizontalAlignment.Left, HorizontalAlignment.Center, HorizontalAlignment.Right });
            // The drop-down list cannot be typed into, and selecting Left here means the getter
            // has an item to cast before a caller sets the alignment.
            alignmentBox.SelectedIndex = 0;
            fitToSizeBox = AddCheckBox(Properties.Resources.FitToSize);
            wrapBox = AddCheckBox(Properties.Resources.TextWrap);
        }

        /// <summary>The text as written in the dialog.</summary>
        public string EditText
        {
            get { return textBox.Text; }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            // The items are the three boxed enum values, so the setter selects by value equality
            // and the getter unboxes the chosen value.
            get { return (HorizontalAlignment)alignmentBox.SelectedItem; }
            set { alignmentBox.SelectedItem = value; }
        }

        public bool FitToSize
        {
            get { return fitToSizeBox.Checked; }
            set { fitToSizeBox.Checked = value; }
        }

        public bool Wrap
        {
            get { return wrapBox.Checked; }
            set { wrapBox.Checked = value; }
        }
    }
}
