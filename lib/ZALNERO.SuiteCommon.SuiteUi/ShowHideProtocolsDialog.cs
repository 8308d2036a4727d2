/*
 * Lists every protocol the holder knows and checks the ones it currently shows. The up and down
 * buttons reorder the list, and the list's order is the order handed back. Only the OK button's
 * click runs Apply, so Cancel or closing the box leaves the holder unchanged.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Lets the user choose which protocols the protocol list shows and in which order; OK hands the
    /// hidden protocols and the order to the protocol holder, which keeps them.
    /// </summary>
    public class ShowHideProtocolsDialog : Form
    {
        private readonly IProtocolSettingsHolder holder;
        private readonly CheckedListBox list;

        public ShowHideProtocolsDialog(IProtocolSettingsHolder settingsHolder)
        {
            holder = settingsHolder;
            Text = Resources.ShowHideProtocolsDialogHeader;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 380);

            list = new CheckedListBox { Location = new Point(12, 12), Size = new Size(290, 320), CheckOnClick = true };
            // The shown names are read once. A row starts checked when its name is in that list,
            // matched by string equality.
            List<string> shown = holder.GetNamesOfProtocols();
            foreach (string name in holder.GetNamesOfAllProtocols())
            {
                list.Items.Add(name, shown.Contains(name));
            }

            var buttonUp = new Button { Text = "\u25B2", Location = new Point(310, 12), Size = new Size(38, 30) };
            var buttonDown = new Button { Text = "\u25BC", Location = new Point(310, 48), Size = new Size(38, 30) };
            buttonUp.Click += (sender, e) => MoveSelected(-1);
            buttonDown.Click += (sender, e) => MoveSelected(1);
            var buttonOk = new Button { Text = Resources.OkButton, DialogResult = DialogResult.OK, Location = new Point(172, 342), Size = new Size(85, 26) };
            var buttonCancel = new Button { Text = Resources.CancelButton, DialogResult = DialogResult.Cancel, Location = new Point(263, 342), Size = new Size(85, 26) };
            buttonOk.Click += (sender, e) => Apply();
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { list, buttonUp, buttonDown, buttonOk, buttonCancel });
        }

        /// <summary>Moves the selected protocol up (-1) or down (1) the list, keeping its check.</summary>
        private void MoveSelected(int step)
        {
            int index = list.SelectedIndex;
            // The move is skipped when nothing is selected or the target falls off either end. For
            // example, index 0 with step -1 gives target -1.
            int target = index + step;
            if (index < 0 || target < 0 || target >= list.Items.Count)
            {
                return;
            }

            object item = list.Items[index];
            bool isChecked = list.GetItemChecked(index);
            // Removing and re-inserting the row resets its check. The check read above is
            // therefore restored at the new position.
            list.Items.RemoveAt(index);
            list.Items.Insert(target, item);
            list.SetItemChecked(target, isChecked);
            // Re-selecting the moved row lets repeated clicks keep moving the same protocol.
            list.SelectedIndex = target;
        }

        /// <summary>Hands the order and the unchecked (hidden) protocols to the holder.</summary>
        private void Apply()
        {
            // The names are taken in their displayed order, checked or not. The hidden ones are
            // then picked by position with the indexed Where.
            List<string> names = list.Items.Cast<string>().ToList();
            List<string> hidden = names.Where((name, index) => !list.GetItemChecked(index)).ToList();
            // UpdateShownProtocolList receives every name, the hidden ones included, in list
            // order. The unchecked names are handed over separately afterwards.
            holder.UpdateShownProtocolList(names);
            holder.UpdateHiddenProtocolList(hidden);
        }
    }
}
