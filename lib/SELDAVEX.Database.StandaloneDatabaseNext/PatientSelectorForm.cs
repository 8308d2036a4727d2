/*
 * Lets the user pick one client of the standalone database or create one. The list is rebuilt from
 * the database's Find whenever the search text changes, and each row carries its client object in
 * Tag. OK is enabled only while exactly one row is selected. A new client is entered in the
 * suite's new-client form and saved at once, then shown selected with the search cleared. Closing
 * with OK sets SelectedClient, which the caller reads after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.SuiteCommon.SuiteLogic.Helpers;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.Titan.Common.TitanHardware.Sync;
using ZALNERO.Titan.Suite.UI;

namespace SELDAVEX.Database.StandaloneDatabaseNext
{
    /// <summary>
    /// The standalone database's client selection: a searchable list of the saved clients, and a
    /// new client entered in the suite's new-client form.
    /// </summary>
    public class PatientSelectorForm : Form
    {
        private readonly SAInterface database;

        private readonly TextBox textBoxSearch = new TextBox();

        private readonly ListView listViewClients = new ListView();

        private readonly Button buttonNew = new Button();

        private readonly Button buttonOk = new Button();

        private readonly Button buttonCancel = new Button();

        public PatientSelectorForm(SAInterface database)
        {
            this.database = database;
            // The columns are added in InitializeComponent, so it must run before FillList puts
            // its four-cell rows into the list.
            InitializeComponent();
            FillList();
        }

        /// <summary>The client chosen when the form closed with OK.</summary>
        public SAPatient SelectedClient { get; private set; }

        /// <summary>Fills the list with the clients matching the search text.</summary>
        private void FillList()
        {
            // Asks for every match (start 0, count int.MaxValue); the total is not needed because
            // all matches are listed.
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
                    // The row keeps the client object itself. OK hands this object back, and the
                    // new-client step finds its row by reference.
                    Tag = client,
                };
                listViewClients.Items.Add(item);
            }

            listViewClients.EndUpdate();
            // Clearing the items drops any selection, so the OK button is checked again here.
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            buttonOk.Enabled = listViewClients.SelectedItems.Count == 1;
        }

        private void ButtonNewClick(object sender, EventArgs e)
        {
            SAPatient client;
            // A client without identity opens the form empty.
            using (var newClientForm = new NewClientForm(new SyncPatient(ClientSearch.NullGuid, string.Empty, string.Empty, string.Empty, string.Empty, DateTime.Today, string.Empty, string.Empty)))
            {
                if (newClientForm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // The instance comes with a fresh UniqueId and CreateDate; it joins the database's
                // client list only when Save succeeds.
                client = database.GetInstance<SAPatient>();
                client.FirstName = newClientForm.FirstName;
                client.LastName = newClientForm.LastName;
                // Only the date part of the entered birth date is kept.
                client.BirthDate = newClientForm.BirthDate.Date;
                client.SocialSecurityNumber = newClientForm.Id;
                client.Address = newClientForm.Address;
                client.ZipCode = newClientForm.Zip;
                client.Phone = newClientForm.Telephone;
            }

            try
            {
                // Save rewrites the client's file. If permission is refused, the message is shown
                // and the list stays as it was.
                client.Save();
            }
            catch (DatabasePermissionException exception)
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Clearing the search makes sure the new client is among the rows refilled next.
            textBoxSearch.Text = string.Empty;
            FillList();
            foreach (ListViewItem item in listViewClients.Items)
            {
                // A match by reference works because Find returns the same client objects the
                // database keeps, including this one after Save.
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
            // A double-click on the list also lands here, so the single selection is checked
            // again.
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
            listViewClients.Size = new Size(536, 370);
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

            buttonNew.Text = Resources.ButtonNew;
            buttonNew.Location = new Point(12, 424);
            buttonNew.Size = new Size(95, 26);
            buttonNew.Click += ButtonNewClick;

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
            Controls.AddRange(new Control[] { labelSearch, textBoxSearch, listViewClients, buttonNew, buttonOk, buttonCancel });
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
