using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace SELDAVEX.Database.StandaloneDatabaseNext
{
    /// <summary>
    /// The standalone database's client selection: a searchable list of the saved clients and the
    /// entry of a new client.
    /// </summary>
    public class PatientSelectorForm : Form
    {
        private readonly SAInterface database;

        private readonly TextBox textBoxSearch = new TextBox();

        private readonly ListView listViewClients = new ListView();

        private readonly TextBox textBoxFirstName = new TextBox();

        private readonly TextBox textBoxLastName = new TextBox();

        private readonly TextBox textBoxId = new TextBox();

        private readonly DateTimePicker dateTimePickerBirthDate = new DateTimePicker();

        private readonly Button buttonNew = new Button();

        private readonly Button buttonOk = new Button();

        private readonly Button buttonCancel = new Button();

        public PatientSelectorForm(SAInterface database)
        {
            this.database = database;
            InitializeComponent();
            FillList();
        }

        /// <summary>The client chosen when the form closed with OK.</summary>
        public SAPatient SelectedClient { get; private set; }

        /// <summary>Fills the list with the clients matching the search text.</summary>
        private void FillList()
        {
            SAPatient[] found = database.Find<SAPatient>(textBoxSearch.Text, 0, int.MaxValue, out int total).ToArray();
            listViewClients.BeginUpdate();
            listViewClients.Items.Clear();
            foreach (SAPatient client in found)
            {
                var item = new ListViewItem(new[]
                {
                    client.LastName ?? string.Empty,
                    client.FirstName ?? string.Empty,
                    client.BirthDate == default(DateTime) ? string.Empty : client.BirthDate.ToShortDateString(),
                    client.SocialSecurityNumber ?? string.Empty,
                })
                {
                    Tag = client,
                };
                listViewClients.Items.Add(item);
            }

            listViewClients.EndUpdate();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            buttonOk.Enabled = listViewClients.SelectedItems.Count == 1;
            buttonNew.Enabled = textBoxFirstName.Text.Trim().Length > 0 && textBoxLastName.Text.Trim().Length > 0;
        }

        private void ButtonNewClick(object sender, EventArgs e)
        {
            SAPatient client = database.GetInstance<SAPatient>();
            client.FirstName = textBoxFirstName.Text.Trim();
            client.LastName = textBoxLastName.Text.Trim();
            client.SocialSecurityNumber = textBoxId.Text.Trim();
            client.BirthDate = dateTimePickerBirthDate.Value.Date;
            try
            {
                client.Save();
            }
            catch (DatabasePermissionException exception)
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            textBoxFirstName.Text = textBoxLastName.Text = textBoxId.Text = textBoxSearch.Text = string.Empty;
            FillList();
            foreach (ListViewItem item in listViewClients.Items)
            {
                item.Selected = ReferenceEquals(item.Tag, client);
                if (item.Selected)
                {
                    item.EnsureVisible();
                }
            }

            listViewClients.Focus();
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            if (listViewClients.SelectedItems.Count != 1)
            {
                return;
            }

            SelectedClient = (SAPatient)listViewClients.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = Resources.StringClientNotFoundWindowSelectClient;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(560, 460);

            var labelSearch = new Label { Text = Resources.StringSearch, Location = new Point(12, 15), AutoSize = true };
            textBoxSearch.Location = new Point(120, 12);
            textBoxSearch.Size = new Size(428, 20);
            textBoxSearch.TextChanged += (sender, args) => FillList();

            listViewClients.Location = new Point(12, 40);
            listViewClients.Size = new Size(536, 230);
            listViewClients.View = View.Details;
            listViewClients.FullRowSelect = true;
            listViewClients.MultiSelect = false;
            listViewClients.HideSelection = false;
            listViewClients.Columns.Add(Resources.String_LastName, 150);
            listViewClients.Columns.Add(Resources.String_FirstName, 150);
            listViewClients.Columns.Add(Resources.String_Birthdate, 100);
            listViewClients.Columns.Add(Resources.String_ID, 120);
            listViewClients.SelectedIndexChanged += (sender, args) => UpdateButtons();
            listViewClients.DoubleClick += ButtonOkClick;

            var groupBoxNew = new GroupBox { Text = Resources.String_NewClientData, Location = new Point(12, 280), Size = new Size(536, 130) };
            AddField(groupBoxNew, Resources.String_FirstName, textBoxFirstName, 22);
            AddField(groupBoxNew, Resources.String_LastName, textBoxLastName, 48);
            AddField(groupBoxNew, Resources.String_Birthdate, dateTimePickerBirthDate, 74);
            AddField(groupBoxNew, Resources.String_ID, textBoxId, 100);
            dateTimePickerBirthDate.Format = DateTimePickerFormat.Short;
            dateTimePickerBirthDate.Value = DateTime.Today;
            textBoxFirstName.TextChanged += (sender, args) => UpdateButtons();
            textBoxLastName.TextChanged += (sender, args) => UpdateButtons();
            buttonNew.Text = Resources.ButtonNew;
            buttonNew.Location = new Point(430, 96);
            buttonNew.Size = new Size(95, 24);
            buttonNew.Click += ButtonNewClick;
            groupBoxNew.Controls.Add(buttonNew);

            buttonOk.Text = Resources.OkButton;
            buttonOk.Location = new Point(372, 424);
            buttonOk.Size = new Size(85, 26);
            buttonOk.Click += ButtonOkClick;
            buttonCancel.Text = Resources.CancelButton;
            buttonCancel.Location = new Point(463, 424);
            buttonCancel.Size = new Size(85, 26);
            buttonCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { labelSearch, textBoxSearch, listViewClients, groupBoxNew, buttonOk, buttonCancel });
            ResumeLayout(false);
            PerformLayout();
        }

        private static void AddField(GroupBox groupBox, string caption, Control editor, int top)
        {
            groupBox.Controls.Add(new Label { Text = caption, Location = new Point(10, top + 3), AutoSize = true });
            editor.Location = new Point(150, top);
            editor.Size = new Size(260, 20);
            groupBox.Controls.Add(editor);
        }
    }
}
