/*
 * Lets the user search database patients and build an ordered patient list for the connected
 * device, then write that list to the device. Search results come from the ClientSearch helper
 * that MainLogic supplies, and each result row keeps its database patient in Tag. Add copies the
 * selected rows into the device-sync patient list, and Up, Down and Remove edit that list. Apply
 * saves it. After each change, ReadHwPatients rebuilds the device list view from the patient list.
 * Initialize must run before Active or Deactivate, because both use mainLogic, and SetHardware
 * supplies the hardware and patient list that the handlers rely on.
 */
namespace ZALNERO.Titan.Suite
{
	using System;
	using System.Linq;
	using System.Windows.Forms;

	using SELDAVEX.Common.DatabaseInterface;

	using ZALNERO.Common.GeneralHardware;
	using ZALNERO.Common.GeneralHardware.DeviceSync;
	using ZALNERO.SuiteCommon.SuiteLogic;
	using SuiteLogic = ZALNERO.SuiteCommon.SuiteLogic;
	using ZALNERO.SuiteCommon.SuiteResources.Properties;
	using ZALNERO.SuiteCommon.SuiteUi;
	using ZALNERO.Titan.Suite.UI;

	using Button = ZALNERO.Common.UI.Button;
	using ComboBox = ZALNERO.Common.UI.ComboBox;
	using GroupBox = ZALNERO.Common.UI.GroupBox;
	using Label = ZALNERO.Common.UI.Label;
	using ListView = ZALNERO.Common.UI.ListView;

	[System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0051:Remove unused private members", Justification = "FxCop bug.")]
	public partial class TransferPatientsControl : UserControl, IContentElement
	{
		/// <summary>
		/// Bold version of the control's font, built once in the constructor, used by
		/// ReadHwPatients to mark device patients whose changes are not yet saved.
		/// </summary>
		private readonly System.Drawing.Font boldFont;

		private IGeneralHardware hardware;
		private MainLogic mainLogic;
		/// <summary>
		/// Null when SetHardware received null, and the handlers that call into it assume Add and
		/// Apply are reachable only after it is set.
		/// </summary>
		private IPatientList patientList;
		private SuiteLogic.Helpers.ClientSearch patientSearcher;

		public TransferPatientsControl()
		{
			this.InitializeComponent();
			this.DoubleBuffered = true;

			this.boldFont = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);

			this.comboBoxSearchField.Items.Add(Resources.String_LastName);
			this.comboBoxSearchField.Items.Add(Resources.String_FirstName);
			this.comboBoxSearchField.Items.Add(Resources.String_Birthdate);
			this.comboBoxSearchField.Items.Add(Resources.String_Address);
			this.comboBoxSearchField.Items.Add(Resources.String_Zip);
			this.comboBoxSearchField.Items.Add(Resources.String_Telephone);

			// Item order here must match the indices in GetMatchFromIndex and the column order
			// filled in textBoxSearchText_TextChanged.
			this.comboBoxSearchField.SelectedIndex = 0;

			this.UpdateResources();
		}

		private void UpdateResources()
		{
			this.groupBox1.Text = Resources.StringTransferPatientControlCaptionClientUpload;
			this.groupBoxSearch.Text = Resources.StringPatientTransferControlClientSearch;

			this.searchLabel.Text = Resources.StringSearch;
			this.fieldLabel.Text = Resources.StringField;

			this.columnHeaderLastName.Text = Resources.String_LastName;
			this.columnHeaderFirstName.Text = Resources.String_FirstName;
			this.columnHeaderBirthDate.Text = Resources.String_Birthdate;
			this.columnHeaderAddress.Text = Resources.String_Address;
			this.columnHeaderZip.Text = Resources.String_Zip;
			this.columnHeaderTelephone.Text = Resources.String_Telephone;
			this.buttonAdd.Text = Resources.StringAdd;

			this.groupBox2.Text = Resources.StringTransferPatientControlClientsOnDevice;

			this.buttonResetClientCounter.Text = Resources.StringTransferPatientControlResetCounterID;
			this.buttonRemove.Text = Resources.StringRemove;
			this.buttonApply.Text = Resources.StringTransferPatientControlSaveToHardware;
		}

		public Control ContentControl
		{
			get
			{
				return this;
			}
		}

		public void Active()
		{
			// Re-runs the current search so the database list is fresh each time the control is
			// shown.
			this.textBoxSearchText_TextChanged(null, null);

			if (this.hardware != null && this.hardware.Connected)
			{
				// Reloads the list from the device only when connected; otherwise ReadHwPatients
				// shows whatever the list already holds.
				this.patientList.Load();
			}

			this.ReadHwPatients();
			this.SetResetCounterButtonVisibility();

			// Runs after ReadHwPatients, which enables Apply whenever a patient list exists, so
			// Apply starts disabled until the user edits the list.
			this.buttonApply.Enabled = false;
			this.buttonAdd.Enabled = false;
		}

		public bool Deactivate()
		{
			if (this.patientList == null || !this.patientList.ListChanged)
			{
				return true;
			}

			var answer = SuiteMessage.Show(
				this,
				this.mainLogic.Configuration,
				Resources.ClientListChanged,
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question);

			if (answer == DialogResult.Yes)
			{
				// Passes null event args, so the mouse-button check in buttonApply_Click lets the
				// save go ahead.
				this.buttonApply_Click(null, null);
			}

			// Yes saves and No discards, and both allow leaving; only Cancel keeps this control
			// active.
			return answer != DialogResult.Cancel;
		}

		public bool KeyPressed(Keys key)
		{
			return false;
		}

		internal void Initialize(MainLogic mainLogic)
		{
			this.mainLogic = mainLogic;
			// Calls the handler once immediately, so the searcher is taken from MainLogic even if
			// the suite has already loaded.
			this.mainLogic.SuiteLoaded += this.mainLogic_SuiteLoaded;

			this.mainLogic_SuiteLoaded(null, null);
		}

		internal void SetHardware(IGeneralHardware hardware)
		{
			this.hardware = hardware;
			// If hardware is null, patientList becomes null and Add stays disabled.
			this.patientList = hardware?.GetInterface<IDeviceSync>().PatientList;
			this.buttonAdd.Enabled = hardware != null && hardware.ConnectionType != ConnectionType.None;
		}

		private void mainLogic_SuiteLoaded(object sender, EventArgs e)
		{
			this.patientSearcher = this.mainLogic.ClientSearch;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			var mouseArgs = e as MouseEventArgs;
			// Only a true MouseEventArgs from a non-left button is ignored; keyboard clicks and
			// direct calls with null or plain EventArgs go through.
			if (mouseArgs != null && mouseArgs.GetType() == typeof(MouseEventArgs))
			{
				if (mouseArgs.Button != MouseButtons.Left)
				{
					return;
				}
			}

			foreach (System.Windows.Forms.ListViewItem selectedItem in this.listDbPatients.SelectedItems)
			{
				var patient = (SELDAVEX.Common.DatabaseInterface.IPatient)selectedItem.Tag;
				var patientIdString = patient.SocialSecurityNumber;
				// The database record maps to the device's patient signature, with three fields
				// passed as empty strings; a missing social security number becomes an empty
				// string.
				this.patientList.NewPatient(
					patient.UniqueId,
					patient.FirstName,
					patient.LastName,
					string.Empty,
					string.Empty,
					patient.BirthDate,
					string.Empty,
					patientIdString ?? string.Empty);
			}

			this.ReadHwPatients();
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			var mouseArgs = e as MouseEventArgs;
			if (mouseArgs != null && mouseArgs.GetType() == typeof(MouseEventArgs))
			{
				if (mouseArgs.Button != MouseButtons.Left)
				{
					return;
				}
			}

			this.patientList.Save();
			SuiteMessage.Show(this, this.mainLogic.Configuration, Resources.TransferCompletedSuccessfully, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			this.ReadHwPatients();
			this.SetResetCounterButtonVisibility();
			this.buttonApply.Enabled = false;
		}

		private void buttonUp_Click(object sender, EventArgs e)
		{
			var mouseArgs = e as MouseEventArgs;
			if (mouseArgs != null && mouseArgs.GetType() == typeof(MouseEventArgs))
			{
				if (mouseArgs.Button != MouseButtons.Left)
				{
					return;
				}
			}

			// Moving needs exactly one selected row.
			if (this.listHwPatients.SelectedIndices.Count == 0)
			{
				return;
			}

			if (this.listHwPatients.SelectedIndices.Count > 1)
			{
				return;
			}

			var index = this.listHwPatients.SelectedIndices[0];

			if (index == 0)
			{
				return;
			}

			// Example: selecting row 3 swaps patients 3 and 2. The rebuild below clears the
			// selection, and re-adding index 2 keeps the moved patient selected.
			this.patientList.Swap(index, index - 1);
			this.ReadHwPatients();

			this.listHwPatients.SelectedIndices.Add(index - 1);
		}

		private void buttonDown_Click(object sender, EventArgs e)
		{
			var mouseArgs = e as MouseEventArgs;
			if (mouseArgs != null && mouseArgs.GetType() == typeof(MouseEventArgs))
			{
				if (mouseArgs.Button != MouseButtons.Left)
				{
					return;
				}
			}

			if (this.listHwPatients.SelectedIndices.Count == 0)
			{
				return;
			}

			if (this.listHwPatients.SelectedIndices.Count > 1)
			{
				return;
			}

			var index = this.listHwPatients.SelectedIndices[0];

			// With five rows, index 4 is the last one and cannot move down.
			if (index == this.listHwPatients.Items.Count - 1)
			{
				return;
			}

			this.patientList.Swap(index, index + 1);
			this.ReadHwPatients();

			this.listHwPatients.SelectedIndices.Add(index + 1);
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			var mouseArgs = e as MouseEventArgs;
			if (mouseArgs != null && mouseArgs.GetType() == typeof(MouseEventArgs))
			{
				if (mouseArgs.Button != MouseButtons.Left)
				{
					return;
				}
			}

			if (this.listHwPatients.SelectedIndices.Count == 0)
			{
				return;
			}

			foreach (System.Windows.Forms.ListViewItem selectedItem in this.listHwPatients.SelectedItems)
			{
				var patient = (ZALNERO.Common.GeneralHardware.DeviceSync.IPatient)selectedItem.Tag;
				// Answering No stops the loop. Patients already removed earlier in this loop stay
				// removed.
				if (patient.HasData)
				{
					if (SuiteMessage.Show(
							  this,
							  this.mainLogic.Configuration,
							  Resources.RemovePatientWithData,
							  MessageBoxButtons.YesNo,
							  MessageBoxIcon.Question) == DialogResult.No)
					{
						break;
					}
				}

				this.patientList.RemovePatient(patient);
			}

			this.ReadHwPatients();
		}

		private void ReadHwPatients()
		{
			// Rebuilds every row from the patient list, so the selection is lost and the callers
			// that need it restore it.
			this.listHwPatients.Items.Clear();

			if (this.patientList != null)
			{
				foreach (var hardwarePatient in this.patientList.Clients)
				{
					var item = this.listHwPatients.Items.Add(hardwarePatient.ToString());
					item.Tag = hardwarePatient;
					// Bold marks a patient whose changes are not yet saved, so after a successful
					// Save the rows normally return to the normal font.
					if (hardwarePatient.ChangesSaved == false)
					{
						item.Font = this.boldFont;
					}
				}

				this.buttonApply.Enabled = true;
			}
			else
			{
				this.buttonApply.Enabled = false;
			}
		}

		private void listDbPatients_DoubleClick(object sender, EventArgs e)
		{
			// Double-click acts like Add only when Add is enabled, which needs hardware with a
			// connection type other than None and at least one selected row.
			if (this.buttonAdd.Enabled)
			{
				this.buttonAdd_Click(sender, e);
			}
		}

		private void listHwPatients_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Up and Down need exactly one selected row, while Remove accepts any number.
			var singleSelect = (this.listHwPatients.SelectedItems.Count == 1);
			this.buttonUp.Enabled = singleSelect;
			this.buttonDown.Enabled = singleSelect;
			this.buttonRemove.Enabled = this.listHwPatients.SelectedItems.Count >= 1;
		}

		private void listDbPatients_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.buttonAdd.Enabled = this.hardware != null && this.hardware.ConnectionType != ConnectionType.None && this.listDbPatients.SelectedItems.Count > 0;
		}

		private static SuiteLogic.Helpers.Match GetMatchFromIndex(int selectedIndex)
		{
			switch (selectedIndex)
			{
				case 0:
					return SuiteLogic.Helpers.Match.LastName;
				case 1:
					return SuiteLogic.Helpers.Match.FirstName;
				case 2:
					return SuiteLogic.Helpers.Match.BirthDate;
				case 3:
					return SuiteLogic.Helpers.Match.Address;
				case 4:
					return SuiteLogic.Helpers.Match.Zip;
				case 5:
					return SuiteLogic.Helpers.Match.Phone;

				default:
					// The selected index is -1 when nothing is selected; that case and any
					// unexpected index fall back to a last-name search.
					return SuiteLogic.Helpers.Match.LastName;
			}
		}

		/// <summary>
		/// Wired to both the search text box and the field combo box, so changing either one
		/// re-runs the search.
		/// </summary>
		private void textBoxSearchText_TextChanged(object sender, EventArgs e)
		{
			this.listDbPatients.Items.Clear();
			// Stays empty until SuiteLoaded has supplied the searcher.
			if (this.patientSearcher == null)
			{
				return;
			}

			var patients = this.patientSearcher.Search(this.textBoxSearchText.Text, GetMatchFromIndex(this.comboBoxSearchField.SelectedIndex));

			var items = new ListViewItem[patients.Length];
			// One buffer is reused for every row; each ListViewItem is built from it before the
			// next patient overwrites it.
			string[] subItems = new string[6];
			int i = 0;
			foreach (var patient in patients)
			{
				subItems[0] = patient.LastName;
				subItems[1] = patient.FirstName;
				// The birth date is shown in the short date format of the current culture.
				subItems[2] = patient.BirthDate.ToShortDateString();
				subItems[3] = patient.Address;
				subItems[4] = patient.ZipCode;
				subItems[5] = patient.Phone;
				// Tag keeps the database patient so that buttonAdd_Click can read the full record
				// later.
				items[i++] = new ListViewItem(subItems) { Tag = patient };
			}

			this.listDbPatients.Items.AddRange(items);
		}

		private void buttonResetClientCounter_Click(object sender, EventArgs e)
		{
			var result = SuiteMessage.Show(
				this,
				this.mainLogic.Configuration,
				Resources.String_ClientTransfer_ResetClientCounter,
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Asterisk);
			if (result != DialogResult.OK)
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this.ResetHardwareClientCounter();
				Cursor.Current = Cursors.Hand;

				// Disabled after a successful reset so it cannot run twice in a row; Active shows
				// it again only through SetResetCounterButtonVisibility.
				this.buttonResetClientCounter.Enabled = false;
			}
			catch (System.Exception)
			{
				SuiteMessage.Show(
					this,
					this.mainLogic.Configuration,
					Resources.String_ClientTransfer_FailedResetingCounter,
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
			}
		}

		private void ResetHardwareClientCounter()
		{
			// If the hardware does not expose IDataManagement, both calls are skipped and the
			// reset still counts as done.
			var dataManagement = this.mainLogic.Hardware.GetInterface<IDataManagement>();
			dataManagement?.RemoveAllClients();
			dataManagement?.ResetClientIDCounter();
		}

		private void SetResetCounterButtonVisibility()
		{
			// Hidden by default, and shown only if every check below passes.
			this.buttonResetClientCounter.Visible = false;

			if (this.mainLogic.Hardware == null)
			{
				return;
			}

			if (!this.mainLogic.Hardware.Connected)
			{
				return;
			}

			// A device that already holds clients keeps the button hidden, so a reset is offered
			// only for an empty device list.
			if (this.patientList != null && this.patientList.Clients.Any())
			{
				return;
			}

			// USB-disk connections and connections of type None never offer the counter reset.
			if (this.mainLogic.Hardware.ConnectionType == ConnectionType.LocalUsbDisk
				|| this.mainLogic.Hardware.ConnectionType == ConnectionType.None)
			{
				return;
			}

			this.buttonResetClientCounter.Visible = true;
		}
	}
}
