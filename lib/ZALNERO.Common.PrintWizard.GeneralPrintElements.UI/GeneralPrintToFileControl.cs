/*
 * Edits a module's print-to-file settings in a group box laid out as a three-column table. The
 * first check box switches print-to-file on or off, and while it is off every other control in the
 * table is disabled. The file-name fields appear in a ticked list whose order comes from the value
 * assigned to FileNameConfig, followed by the remaining enum values unticked. The other properties
 * pass values straight to and from their controls, turning null strings into empty ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.CommonDbTools.HL7Settings;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// The print-to-file settings of a module's general setup: on or off, the folder, opening
    /// the file afterwards, and the fields (in order) and delimiter the file name is made of.
    /// </summary>
    public class GeneralPrintToFileControl : ZALNERO.Common.UI.GroupBox
    {
        private readonly System.Windows.Forms.CheckBox enabledBox;
        private readonly System.Windows.Forms.TextBox pathBox;
        private readonly System.Windows.Forms.CheckBox openAfterCreationBox;
        private readonly CheckedListBox fieldsBox;
        private readonly System.Windows.Forms.TextBox delimiterBox;

        public GeneralPrintToFileControl()
        {
            Text = Properties.Resources.PrintToFile;
            var layout = new System.Windows.Forms.TableLayoutPanel { ColumnCount = 3, Dock = DockStyle.Fill, AutoSize = true, BackColor = Color.Transparent };
            enabledBox = new System.Windows.Forms.CheckBox { Text = Properties.Resources.PrintToPdfFile, AutoSize = true };
            pathBox = new System.Windows.Forms.TextBox { Width = 220 };
            var browseButton = new System.Windows.Forms.Button { Text = "...", AutoSize = true };
            openAfterCreationBox = new System.Windows.Forms.CheckBox { Text = Properties.Resources.OpenAfterCreation, AutoSize = true };
            fieldsBox = new CheckedListBox { Width = 220, Height = 80, CheckOnClick = true };
            delimiterBox = new System.Windows.Forms.TextBox { Width = 40 };

            // Cells fill left to right across three columns, giving five rows: the on/off box,
            // then Folder with its path box and browse button, then the open-after box, then File
            // name with the list across two cells, and finally Delimiter with its box and an empty
            // third cell.
            layout.Controls.Add(enabledBox);
            layout.SetColumnSpan(enabledBox, 3);
            layout.Controls.Add(new System.Windows.Forms.Label { Text = Properties.Resources.Folder, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(pathBox);
            layout.Controls.Add(browseButton);
            layout.Controls.Add(openAfterCreationBox);
            layout.SetColumnSpan(openAfterCreationBox, 3);
            layout.Controls.Add(new System.Windows.Forms.Label { Text = Properties.Resources.FileName, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(fieldsBox);
            layout.SetColumnSpan(fieldsBox, 2);
            layout.Controls.Add(new System.Windows.Forms.Label { Text = Properties.Resources.Delimiter, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(delimiterBox);
            Controls.Add(layout);

            browseButton.Click += (sender, e) =>
            {
                // The folder dialog opens on the typed path, and only OK writes the chosen folder
                // back.
                using (var dialog = new FolderBrowserDialog { SelectedPath = pathBox.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        pathBox.Text = dialog.SelectedPath;
                    }
                }
            };
            // Setting PDFPrintEnabled from code raises this event as well, so the enabled state
            // follows it either way.
            enabledBox.CheckedChanged += (sender, e) => EnableFileSettings();
            // Null fills the list with every enum value unticked. The call that follows then
            // disables everything except the unticked on/off box.
            FileNameConfig = null;
            EnableFileSettings();
        }

        public bool PDFPrintEnabled
        {
            get { return enabledBox.Checked; }
            set { enabledBox.Checked = value; }
        }

        public string PDFPrintPath
        {
            get { return pathBox.Text; }
            set { pathBox.Text = value ?? string.Empty; }
        }

        public bool OpenPDFAfterCreation
        {
            get { return openAfterCreationBox.Checked; }
            set { openAfterCreationBox.Checked = value; }
        }

        /// <summary>
        /// The ticked fields, in the list's order; set, they are listed first and ticked, the
        /// other fields after them.
        /// </summary>
        public List<HL7FieldSelections> FileNameConfig
        {
            get
            {
                // The checked items come back in the list's order, not the order in which they
                // were ticked.
                return fieldsBox.CheckedItems.Cast<HL7FieldSelections>().ToList();
            }
            set
            {
                // As an example, with hypothetical members X, Y and Z, setting the value to [Z, X]
                // lists Z and X ticked, then Y unticked, and the getter returns [Z, X].
                List<HL7FieldSelections> selected = value ?? new List<HL7FieldSelections>();
                fieldsBox.Items.Clear();
                foreach (HL7FieldSelections selection in selected)
                {
                    fieldsBox.Items.Add(selection, true);
                }

                foreach (HL7FieldSelections selection in Enum.GetValues(typeof(HL7FieldSelections)).Cast<HL7FieldSelections>().Except(selected))
                {
                    fieldsBox.Items.Add(selection, false);
                }
            }
        }

        public string FileNameDelimiter
        {
            get { return delimiterBox.Text; }
            set { delimiterBox.Text = value ?? string.Empty; }
        }

        private void EnableFileSettings()
        {
            // This relies on the layout table being the first control in the group box. Labels and
            // the browse button are switched along with the inputs.
            foreach (Control control in Controls[0].Controls)
            {
                control.Enabled = control == enabledBox || enabledBox.Checked;
            }
        }
    }
}
