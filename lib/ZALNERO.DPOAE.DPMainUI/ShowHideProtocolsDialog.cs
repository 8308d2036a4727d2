/*
 * Shows every protocol of the collection, sorted by name, as a checked list whose ticks start from
 * each protocol's Visible flag. Pressing OK or Enter runs Apply before the dialog closes, and
 * Apply copies each tick back into Visible. Cancel or Escape closes without changing anything. The
 * dialog changes only the ProtocolSettings objects it was given and leaves saving them to the
 * caller.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using Button = ZALNERO.Common.UI.Button;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// Lets the user choose which protocols the protocol list offers; OK marks the protocols shown
    /// or hidden (the screen saves them).
    /// </summary>
    public class ShowHideProtocolsDialog : GradientForm
    {
        private readonly ProtocolSettingsCollection protocols;
        private readonly CheckedListBox list;

        public ShowHideProtocolsDialog(ProtocolSettingsCollection protocolSettingsCollection)
        {
            protocols = protocolSettingsCollection;
            Text = DPCommon.DPStatic.MessageCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 360);
            // CheckOnClick makes a single click toggle the tick, instead of a first click
            // selecting the row and a second one ticking it.
            list = new CheckedListBox { Location = new Point(12, 12), Size = new Size(296, 290), CheckOnClick = true };
            foreach (ProtocolSettings protocol in protocols.AllProtocols.OrderBy(protocol => protocol.Name))
            {
                // The ProtocolSettings object itself is the item, so Apply can cast it back and
                // write to it; the list shows it by its ToString.
                list.Items.Add(protocol, protocol.Visible);
            }

            var ok = new Button { Text = "OK", Location = new Point(134, 316), Size = new Size(80, 30), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(228, 316), Size = new Size(80, 30), DialogResult = DialogResult.Cancel };
            // The button sets the form's DialogResult to OK before this Click handler runs, so
            // Apply can set it back to None to keep the dialog open.
            ok.Click += (sender, e) => Apply();
            Controls.Add(list);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Shows the checked protocols and hides the others; at least one stays shown.
        /// </summary>
        private void Apply()
        {
            if (list.CheckedItems.Count == 0)
            {
                // Setting DialogResult to None cancels the close. With no protocol ticked, nothing
                // is written, and the user must tick one or cancel.
                DialogResult = DialogResult.None;
                return;
            }

            // Items keep the order they were added in, so index i of Items and GetItemChecked(i)
            // refer to the same protocol.
            for (int i = 0; i < list.Items.Count; i++)
            {
                ((ProtocolSettings)list.Items[i]).Visible = list.GetItemChecked(i);
            }
        }
    }
}
