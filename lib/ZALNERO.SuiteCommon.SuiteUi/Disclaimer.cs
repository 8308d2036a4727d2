/*
 * Shows the given text read-only and scrollable in a fixed 460 × 260 dialog with Accept and Cancel
 * buttons. Accept returns OK, while Cancel, Escape or closing the window return Cancel, so the
 * caller judges acceptance only by the ShowDialog result.
 */
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using SuiteUiResources = ZALNERO.SuiteCommon.SuiteUi.Properties.Resources;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Shows a disclaimer text; OK means the user accepted it.
    /// </summary>
    public class Disclaimer : Form
    {
        public Disclaimer(string text)
        {
            Text = SuiteUiResources.String_Caption;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 260);

            // Read-only, so the text can be scrolled and selected but not changed.
            var textBox = new TextBox
            {
                Text = text,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(12, 12),
                Size = new Size(436, 196),
            };
            var buttonAccept = new Button { Text = Resources.AcceptButtonText, DialogResult = DialogResult.OK, Location = new Point(272, 222), Size = new Size(85, 26) };
            var buttonCancel = new Button { Text = Resources.CancelButton, DialogResult = DialogResult.Cancel, Location = new Point(363, 222), Size = new Size(85, 26) };
            // Enter accepts and Escape cancels.
            AcceptButton = buttonAccept;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { textBox, buttonAccept, buttonCancel });
        }
    }
}
