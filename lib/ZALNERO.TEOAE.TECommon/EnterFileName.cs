/*
 * A modal dialog that asks for a new file name and enables OK only while the typed text, trimmed,
 * is a usable file name. Each edit of the text box re-runs IsValidName, and Filename returns the
 * text trimmed in the same way, so the caller reads exactly the name that passed the check.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZALNERO.Common.UI;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Asks for the name of a new file; OK is offered only for a name that may be a file name.
    /// </summary>
    public class EnterFileName : GradientForm
    {
        private readonly ZALNERO.Common.UI.TextBox textBoxName;

        private readonly ZALNERO.Common.UI.Button buttonOk;

        public EnterFileName()
        {
            Text = Properties.Resources.String_EnterFileName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 96);

            textBoxName = new ZALNERO.Common.UI.TextBox { Location = new Point(12, 16), Width = 296 };
            // The handler reads buttonOk only when the text changes, which happens after buttonOk
            // is assigned below. OK starts disabled because an empty name fails the check.
            textBoxName.TextChanged += (sender, e) => buttonOk.Enabled = IsValidName(textBoxName.Text);

            buttonOk = new ZALNERO.Common.UI.Button
            {
                Text = ZALNERO.Common.UI.Properties.Resources.Ok,
                DialogResult = DialogResult.OK,
                Location = new Point(152, 56),
                Size = new Size(75, 28),
                Enabled = false
            };
            var buttonCancel = new ZALNERO.Common.UI.Button
            {
                Text = ZALNERO.Common.UI.Properties.Resources.Cancel,
                DialogResult = DialogResult.Cancel,
                Location = new Point(233, 56),
                Size = new Size(75, 28)
            };

            Controls.Add(textBoxName);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The name typed, without surrounding blanks.
        /// </summary>
        public string Filename
        {
            get { return textBoxName.Text.Trim(); }
        }

        /// <summary>
        /// Trims the name first, so "   " becomes empty and fails. A name with a character the
        /// platform forbids in file names, such as "a/b", also fails.
        /// </summary>
        private static bool IsValidName(string name)
        {
            name = name.Trim();
            return name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
    }
}
