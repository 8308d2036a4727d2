/*
 * Builds an auto-sizing dialog of caption and text-box pairs in a two-column table, headed by a
 * label showing the instrument ID, with OK and Cancel at the bottom. Each public property reads
 * and writes its text box directly. Callers therefore set the values before showing the dialog and
 * read them back after OK. Nothing is validated or stored here. Enter and Escape act as OK and
 * Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using SuiteUiResources = ZALNERO.SuiteCommon.SuiteUi.Properties.Resources;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Edits the clinic details an instrument prints on its reports.
    /// </summary>
    public class ClinicInformationDialog : Form
    {
        private readonly TextBox textBoxName = new TextBox();
        private readonly TextBox textBoxAddress = new TextBox();
        private readonly TextBox textBoxZip = new TextBox();
        private readonly TextBox textBoxCity = new TextBox();
        private readonly TextBox textBoxState = new TextBox();
        private readonly TextBox textBoxCountry = new TextBox();
        private readonly TextBox textBoxPhone = new TextBox();
        private readonly TextBox textBoxFax = new TextBox();
        private readonly TextBox textBoxEmail = new TextBox();
        private readonly TextBox textBoxWeb = new TextBox();
        private readonly TextBox textBoxNo = new TextBox();
        /// <summary>
        /// Spans both columns of the top row; AutoSize lets it grow to fit the ID text.
        /// </summary>
        private readonly Label labelHardware = new Label { AutoSize = true };

        public ClinicInformationDialog()
        {
            Text = SuiteUiResources.String_ClinicInformation;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            // With two columns, controls added without a cell fill row by row. Each caption goes
            // left and its editor right, and the OK and Cancel buttons end up side by side on the
            // last row.
            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(12) };
            table.Controls.Add(labelHardware);
            table.SetColumnSpan(labelHardware, 2);
            // Captions are the property names themselves, such as "Name" or "Zip", not resource
            // strings.
            AddRow(table, nameof(Name), textBoxName);
            AddRow(table, nameof(Address), textBoxAddress);
            AddRow(table, nameof(Zip), textBoxZip);
            AddRow(table, nameof(City), textBoxCity);
            AddRow(table, nameof(State), textBoxState);
            AddRow(table, nameof(Country), textBoxCountry);
            AddRow(table, nameof(Phone), textBoxPhone);
            AddRow(table, nameof(Fax), textBoxFax);
            AddRow(table, nameof(Email), textBoxEmail);
            AddRow(table, nameof(Web), textBoxWeb);
            AddRow(table, nameof(No), textBoxNo);
            // Each button's DialogResult closes the dialog by itself; no handler copies values,
            // since the properties read the text boxes directly.
            var buttonOk = new Button { Text = Resources.OkButton, DialogResult = DialogResult.OK, Size = new Size(85, 26) };
            var buttonCancel = new Button { Text = Resources.CancelButton, DialogResult = DialogResult.Cancel, Size = new Size(85, 26) };
            table.Controls.Add(buttonOk);
            table.Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            // The form grows and shrinks to fit the table, so it needs no fixed ClientSize.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(table);
        }

        /// <summary>The clinic's name (the dialog's control name stays its own).</summary>
        public new string Name { get => textBoxName.Text; set => textBoxName.Text = value; }

        public string Address { get => textBoxAddress.Text; set => textBoxAddress.Text = value; }

        public string Zip { get => textBoxZip.Text; set => textBoxZip.Text = value; }

        public string City { get => textBoxCity.Text; set => textBoxCity.Text = value; }

        public string State { get => textBoxState.Text; set => textBoxState.Text = value; }

        public string Country { get => textBoxCountry.Text; set => textBoxCountry.Text = value; }

        public string Phone { get => textBoxPhone.Text; set => textBoxPhone.Text = value; }

        public string Fax { get => textBoxFax.Text; set => textBoxFax.Text = value; }

        public string Email { get => textBoxEmail.Text; set => textBoxEmail.Text = value; }

        public string Web { get => textBoxWeb.Text; set => textBoxWeb.Text = value; }

        public string No { get => textBoxNo.Text; set => textBoxNo.Text = value; }

        /// <summary>The instrument the details are written to.</summary>
        public string HardwareID { get => labelHardware.Text; set => labelHardware.Text = value; }

        /// <summary>
        /// Sets every editor to 260 px and puts its caption, anchored left, in the cell before it.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string caption, TextBox editor)
        {
            editor.Width = 260;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(editor);
        }
    }
}
