/*
 * Builds a modal settings dialog whose subclasses fill a two-column table with caption-and-control
 * rows, full-width check boxes and an optional font row, above a bottom strip holding OK and
 * Cancel. Subclasses call the protected Add methods from their own constructors, and the order of
 * those calls is the order of the rows. TextFont is shared by the font row's button, its caption
 * and the font dialog the button opens.
 */
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.PrintWizard.Properties;
using ZALNERO.Common.UI;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// The frame of the general elements' setting dialogs: rows of a caption and a control,
    /// a font chooser, and OK and Cancel.
    /// </summary>
    public class ElementDialog : GradientForm
    {
        private readonly System.Windows.Forms.TableLayoutPanel rows;
        private System.Windows.Forms.Button fontButton;
        private Font textFont = Fonts.Normal;

        public ElementDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(8);

            // Two columns let each AddRow call take exactly one row, with the caption in the first
            // cell and the control in the second.
            rows = new System.Windows.Forms.TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, BackColor = Color.Transparent };
            var okButton = new System.Windows.Forms.Button { Text = ZALNERO.Common.UI.Properties.Resources.Ok, DialogResult = DialogResult.OK };
            var cancelButton = new System.Windows.Forms.Button { Text = ZALNERO.Common.UI.Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, BackColor = Color.Transparent };
            // The strip lays out right to left, so Cancel, added first, sits at the right edge and
            // OK sits to its left.
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            // Enter closes the dialog as OK and Escape closes it as Cancel. The buttons'
            // DialogResult values close it the same way when they are clicked.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // Docking works in reverse order of the collection, so the bottom strip takes its
            // place first and the table fills the space that is left.
            Controls.Add(rows);
            Controls.Add(buttons);
        }

        /// <summary>The font chosen with the font row's button.</summary>
        public Font TextFont
        {
            get
            {
                return textFont;
            }
            set
            {
                // A null value falls back to Fonts.Normal, so the getter never returns null.
                // Before AddFontRow has run there is no button, so only the font is stored.
                textFont = value ?? Fonts.Normal;
                if (fontButton != null)
                {
                    // For example, a 9-point Arial font gives the caption "Arial, 9pt".
                    fontButton.Text = textFont.Name + ", " + textFont.SizeInPoints + "pt";
                }
            }
        }

        /// <summary>Adds a row of a caption and a control.</summary>
        protected T AddRow<T>(string caption, T control) where T : Control
        {
            // The label and the control fill the next two cells, so interleaving these calls with
            // other additions to the table would shift later rows.
            rows.Controls.Add(new System.Windows.Forms.Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left, BackColor = Color.Transparent });
            rows.Controls.Add(control);
            return control;
        }

        /// <summary>Adds a check box over both columns.</summary>
        protected System.Windows.Forms.CheckBox AddCheckBox(string caption)
        {
            var checkBox = new System.Windows.Forms.CheckBox { Text = caption, AutoSize = true, BackColor = Color.Transparent };
            rows.Controls.Add(checkBox);
            // Spanning both columns gives the check box a row of its own, so the next AddRow
            // starts in the first column again.
            rows.SetColumnSpan(checkBox, 2);
            return checkBox;
        }

        /// <summary>Adds the row whose button chooses TextFont.</summary>
        protected void AddFontRow()
        {
            fontButton = AddRow(Resources.FontCaption, new System.Windows.Forms.Button { AutoSize = true });
            fontButton.Click += (sender, e) =>
            {
                // The dialog opens on the current font, and only OK replaces it. Cancel keeps the
                // earlier choice.
                using (var dialog = new FontDialog { Font = TextFont })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        TextFont = dialog.Font;
                    }
                }
            };
            // Assigning the stored font again writes the button's first caption. This also shows a
            // font a subclass set before it added the row.
            TextFont = textFont;
        }
    }
}
