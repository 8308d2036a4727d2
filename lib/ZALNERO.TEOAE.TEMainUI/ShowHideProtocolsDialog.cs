/*
 * Shows the given protocols in a checked list, each ticked if its Visible flag is set. On OK it
 * writes the ticks back into those same ProtocolSettings objects, so the caller sees the result
 * through its own list, and then closes with DialogResult.OK. Cancel closes without touching the
 * list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.TEMainUI
{
    /// <summary>
    /// Chooses which TE protocols the protocol list offers; OK makes the ticked ones visible and
    /// the others hidden.
    /// </summary>
    public class ShowHideProtocolsDialog : GradientForm
    {
        private readonly List<ProtocolSettings> protocols;

        private readonly CheckedListBox listProtocols;

        public ShowHideProtocolsDialog(List<ProtocolSettings> protocols)
        {
            this.protocols = protocols;
            Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemShowOrHideProtocols;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 320);

            listProtocols = new CheckedListBox { Location = new Point(12, 12), Size = new Size(296, 256), CheckOnClick = true };
            foreach (ProtocolSettings protocol in protocols)
            {
                // Items are added in list order, so box index i stays paired with protocols[i],
                // which ButtonOk_Click relies on.
                listProtocols.Items.Add(protocol.Name, protocol.Visible);
            }

            var buttonOk = new ZALNERO.Common.UI.Button
            {
                Text = ZALNERO.Common.UI.Properties.Resources.Ok,
                Location = new Point(152, 280),
                Size = new Size(75, 28)
            };
            // OK gets no DialogResult of its own, so clicking it does not close the form by
            // itself. The handler can refuse an empty selection and close only after copying the
            // ticks.
            buttonOk.Click += ButtonOk_Click;
            var buttonCancel = new ZALNERO.Common.UI.Button
            {
                Text = ZALNERO.Common.UI.Properties.Resources.Cancel,
                DialogResult = DialogResult.Cancel,
                Location = new Point(233, 280),
                Size = new Size(75, 28)
            };

            Controls.Add(listProtocols);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// At least one protocol stays visible.
        /// </summary>
        private void ButtonOk_Click(object sender, System.EventArgs e)
        {
            if (listProtocols.CheckedItems.Count == 0)
            {
                // With nothing ticked, OK does nothing, no flag changes and the dialog stays open.
                return;
            }

            for (int i = 0; i < protocols.Count; i++)
            {
                // Every protocol is overwritten, unticked ones becoming hidden.
                protocols[i].Visible = listProtocols.GetItemChecked(i);
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
