/*
 * Lists the patients and sessions stored on a connected device as table rows, lets the user choose
 * which sessions to copy, and transfers them into the database. The host calls Initialize with the
 * main logic and SetHardware with the device; Active, SetDataBaseClient and the download then
 * rebuild the rows through LoadSessionList. Each row is a PatientWrapper that adds its own
 * controls and raises CopyStateChanged. The three-state all-copy box and the wrappers pass state
 * to each other through two handlers that detach each other while they write. The download click
 * hands each selected wrapper to TransferLogic, asking the user for a database patient where none
 * is matched, then saves the device list and reloads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.Helpers;
using ZALNERO.Titan.Suite.UI.Session_Download;

namespace ZALNERO.Titan.Suite.UI
{
    public sealed class SynchronizeControl : UserControl, IContentElement
    {
        #region Members

        private IDatabase database;
        private MainLogic mainLogic;
        private IPatientList patientList;
        private IGeneralHardware hardware;
        /// <summary>
        /// One wrapper per listed device patient, rebuilt on every load with a device connected.
        /// The download loop, the all-copy handler and the state aggregation all iterate it in the
        /// same order.
        /// </summary>
        private readonly ICollection<PatientWrapper> patientWrappers = new List<PatientWrapper>();
        /// <summary>
        /// One entry per column of the session table, holding whatever control sat in row 0 when
        /// the constructor ran.
        /// </summary>
        private readonly Control[] headerControls;
        private ClientSearch clientSearcher;
        /// <summary>
        /// Sum of the selected sessions over all patients with at least one selection. It is
        /// computed before the transfer loop and used as the total in every progress report.
        /// </summary>
        private int totalSessionsToTransfer;
        /// <summary>
        /// Progress callback: the session number being reported and the total it counts towards.
        /// </summary>
        public delegate void DownloadDelegate(int current, int total);
        public event DownloadDelegate OnDownload;
        #endregion

        #region Designer Members

        private IContainer components;
        private ZALNERO.Common.UI.Button buttonSync;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelSyncList;
        private ZALNERO.Common.UI.Label label1;
        private ZALNERO.Common.UI.Label label2;
        private ZALNERO.Common.UI.Label label3;
        private ZALNERO.Common.UI.Label label4;
        private ZALNERO.Common.UI.Label label5;
        private ZALNERO.Common.UI.Label labelPatientSession;
        private ZALNERO.Common.UI.RadioButton radioButton4;
        private ZALNERO.Common.UI.RadioButton radioButton3;
        private ZALNERO.Common.UI.Label label7;
        private ZALNERO.Common.UI.CheckBox checkBox0;
        private ZALNERO.Common.UI.CheckBox checkBox1;
        private ZALNERO.Common.UI.CheckBox checkBox2;
        private ZALNERO.Common.UI.GroupBox groupBoxSessionDownload;
        private ZALNERO.Common.UI.VScrollBar vScrollBar;
        private System.Windows.Forms.Panel panel1;
        private ZALNERO.Common.UI.CheckBox checkBoxAllCopy;
        private ZALNERO.Common.UI.Panel panelSessionList;
        private ZALNERO.Common.UI.CheckBox checkBox23;
        private ZALNERO.Common.UI.CheckBox checkBox22;
        private ZALNERO.Common.UI.CheckBox checkBox21;
        private ZALNERO.Common.UI.CheckBox checkBox20;
        private ZALNERO.Common.UI.CheckBox checkBox19;
        private System.Windows.Forms.Panel panel3;
        private ZALNERO.Common.UI.CheckBox checkBox15;
        private ZALNERO.Common.UI.Label label9;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel4;
        private ZALNERO.Common.UI.CheckBox checkBox16;
        private ZALNERO.Common.UI.Label label11;
        private ZALNERO.Common.UI.Label label12;
        private ZALNERO.Common.UI.Label label13;
        private ZALNERO.Common.UI.Label label14;
        private ZALNERO.Common.UI.Label label15;
        private ZALNERO.Common.UI.Label label16;
        private ZALNERO.Common.UI.Label label17;
        private ZALNERO.Common.UI.CheckBox checkBox17;
        private ZALNERO.Common.UI.CheckBox checkBox18;
        private ZALNERO.Common.UI.CheckBox checkBox24;
        private ZALNERO.Common.UI.CheckBox checkBox25;
        private ZALNERO.Common.UI.CheckBox checkBox26;
        private ZALNERO.Common.UI.CheckBox checkBox27;
        private ZALNERO.Common.UI.CheckBox checkBox28;
        private ZALNERO.Common.UI.CheckBox checkBox29;
        private ZALNERO.Common.UI.CheckBox checkBox30;
        private ZALNERO.Common.UI.CheckBox checkBox31;
        private ZALNERO.Common.UI.CheckBox checkBoxKeepData;
        private ZALNERO.Common.UI.Label labelCopyAll;

        #endregion

        /// <summary>
        /// Set to false when the download starts and back to true when it ends; the constructor
        /// starts it at true.
        /// </summary>
        public bool CanBeDeactivated { get; set; }

        #region Constructor

        public SynchronizeControl()
        {
            // Must run first, because the header capture and the scroll settings below read
            // designer controls.
            InitializeComponent();

            CanBeDeactivated = true;
            DoubleBuffered = true;

            // From the designer layout, this keeps labelPatientSession from column 0 and panel1,
            // which holds the all-copy box, from column 1.
            headerControls = new Control[tableLayoutPanelSyncList.ColumnCount];
            for (int column = 0; column < tableLayoutPanelSyncList.ColumnCount; ++column)
            {
                headerControls[column] = tableLayoutPanelSyncList.GetControlFromPosition(column, 0);
            }

            // Value 0 is the unscrolled position, matching the table location that
            // panelSessionList_SizeChanged sets when no scrolling is needed.
            vScrollBar.Minimum = 0;
            // One small step scrolls by one row height, including its vertical margins.
            vScrollBar.SmallChange = labelPatientSession.Height + labelPatientSession.Margin.Bottom + labelPatientSession.Margin.Top;

            // hardware is still null here, so this call only restores the header row.
            LoadSessionList();
            UpdateResources();
        }

        /// <summary>
        /// Replaces the designer texts of the group box, button and header cells with strings from
        /// the shared resources.
        /// </summary>
        private void UpdateResources()
        {
            groupBoxSessionDownload.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.SessionDownload;
            buttonSync.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringDownloadButton;
            labelPatientSession.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringSessionDownloadControlClientSessionOnDevice;
            label7.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringSessionDownloadControlCopyToPc;
            labelCopyAll.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringSessionDownloadControlAllCopy;
            checkBoxKeepData.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringSessionDownloadControlKeepDataOnDevice;
        }

        #endregion

        #region Interface

        /// <summary>
        /// Must be called before any load with a connected device: LoadSessionList uses database
        /// and clientSearcher, and the download uses mainLogic.
        /// </summary>
        internal void Initialize(MainLogic logic)
        {
            mainLogic = logic;
            database = mainLogic.Database;
            clientSearcher = mainLogic.ClientSearch;
        }

        /// <summary>
        /// Rows are not rebuilt here. The next LoadSessionList call, for example from Active, shows
        /// the new device's patients.
        /// </summary>
        internal void SetHardware(IGeneralHardware hw)
        {
            hardware = hw;

            bool hardwareIsConnected = hardware != null && hardware.ConnectionType != ConnectionType.None;
            // patientList is null whenever no device is connected. The download button follows the
            // same condition.
            patientList = hardwareIsConnected ? hardware.GetInterface<IDeviceSync>().PatientList : null;
            buttonSync.Enabled = hardwareIsConnected;
        }

        #endregion

        #region IContentElement

        public Control ContentControl
        {
            get { return this; }
        }

        /// <summary>
        /// Each activation rereads the device, so the rows show sessions added or removed since the
        /// last visit. Earlier selections are kept for patients that are still listed.
        /// </summary>
        public void Active()
        {
            LoadSessionList();
        }

        /// <summary>
        /// Always allows leaving. CanBeDeactivated is a separate flag that the download changes.
        /// </summary>
        public bool Deactivate()
        {
            return true;
        }

        /// <summary>
        /// No key is handled here, so false is returned for every key.
        /// </summary>
        public bool KeyPressed(Keys key)
        {
            return false;
        }
        #endregion

        #region GUI

        private void LoadSessionList()
        {
            // Clearing also removes the header row. The header controls captured in the
            // constructor from row 0 are added back first.
            tableLayoutPanelSyncList.Controls.Clear();
            tableLayoutPanelSyncList.Controls.AddRange(headerControls);

            // When nothing is connected, only the headers are shown. patientWrappers is left as it
            // was, and patientList is not touched, because it is null in that case.
            if (hardware == null || hardware.Connected == false || hardware.ConnectionType == ConnectionType.None)
            {
                return;
            }

            // Load runs before Clients is read, so the rows come from the device's current list,
            // not from a cached one.
            patientList.Load();
            // The previous wrappers are copied aside before the clear, so they can be matched
            // against the new ones below.
            List<PatientWrapper> oldPatientWrapperList = new List<PatientWrapper>(patientWrappers);
            patientWrappers.Clear();

            // Every new PatientWrapper adds its row controls to this list. The list is added to
            // the table in one call after the loop.
            List<Control> controlList = new List<Control>();

            foreach (ZALNERO.Common.GeneralHardware.DeviceSync.IPatient hardwareClient in patientList.Clients)
            {
                // Device patients without data or without combined sessions get no row.
                if (!hardwareClient.HasData || hardwareClient.CombinedSessions.Count < 1)
                {
                    continue;
                }

                PatientWrapper wrapper = new PatientWrapper(controlList, hardwareClient);

                // Matching relies on PatientWrapper equality. A reload keeps the user's patient
                // assignment and selections for device patients that are still listed.
                int oldIndex = oldPatientWrapperList.IndexOf(wrapper);
                if (oldIndex != -1)
                {
                    PatientWrapper oldWrapper = oldPatientWrapperList[oldIndex];
                    wrapper.DatabaseClient = oldWrapper.DatabaseClient;
                    wrapper.CopyCheckBoxesStatus(oldWrapper);
                }
                else if (database.DatabaseType != DatabaseType.PlugIn)
                {
                    // Without an earlier match, and unless the database is a plug-in, the device
                    // patient's unique ID is searched. A client is assigned only on exactly one
                    // hit, so zero or several hits leave it null, and the download then asks the
                    // user.
                    SELDAVEX.Common.DatabaseInterface.IPatient[] clients = clientSearcher.Search(hardwareClient.UniqueId.ToString(), Match.UIDMatches);
                    if (clients.Length == 1)
                    {
                        wrapper.DatabaseClient = clients[0];
                    }
                }

                patientWrappers.Add(wrapper);
                // The handler is attached only after the state copy above, so restoring old check
                // boxes cannot call wrapper_CopyStateChanged.
                wrapper.CopyStateChanged += wrapper_CopyStateChanged;
            }

            // Any resulting change in the table's size reaches panelSessionList_SizeChanged, which
            // updates the scroll bar.
            tableLayoutPanelSyncList.Controls.AddRange(controlList.ToArray());

            // On the first load every patient is selected. Setting Checked again raises no
            // CheckStateChanged, so the handler is called directly to push the state to the new
            // wrappers.
            if (oldPatientWrapperList.Count == 0)
            {
                if (checkBoxAllCopy.CheckState != CheckState.Checked)
                {
                    checkBoxAllCopy.CheckState = CheckState.Checked;
                }
                else //force state change handling when the same value is set again
                {
                    checkBoxAllCopy_CheckStateChanged(checkBoxAllCopy, null);
                }
            }
            else //force state change handling when the same value is set again
            {
                // After a reload, the all-copy box and the button are recomputed from the restored
                // per-patient states.
                wrapper_CopyStateChanged();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Transfers the selected sessions patient by patient in list order, then saves and
        /// reloads. A wrapper's transfer runs only once it has a database client, either matched
        /// earlier or chosen in the dialog.
        /// </summary>
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            // Only non-left mouse clicks are rejected. Keyboard activation and other plain
            // EventArgs still start the download.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // A device that is set but no longer connected is refused here, before any state is
            // changed.
            if (hardware == null || hardware.Connected == false)
            {
                return;
            }

            // The screen reports it cannot be left while the transfer loop and the dialogs inside
            // it run.
            CanBeDeactivated = false;

            Cursor.Current = Cursors.WaitCursor;
            // The handler is attached only for this run and removed after the reload. The transfer
            // count is reset to 0 before any transfer.
            mainLogic.TransferLogic.OnDownload += TransferLogicOnOnDownload;
            mainLogic.TransferLogic.SessionTransferCount = 0;

            //counts patients to download to display correct counter
            int patientCount = 0;
            int patientMaxCount = 0;
            totalSessionsToTransfer = 0;
            // Example: with three patients having 2, 0 and 5 selected sessions, patientMaxCount
            // becomes 2 and totalSessionsToTransfer becomes 7.
            foreach (PatientWrapper wrapper in patientWrappers)
            {
                // MoveNext tests for at least one selected session without counting the whole
                // sequence. Patients with nothing selected are neither counted nor transferred.
                if (wrapper.CombinedSessionsToCopy.GetEnumerator().MoveNext())
                {
                    patientMaxCount++;
                    // Count() walks the whole sequence, so this runs only after the cheaper
                    // MoveNext check has succeeded.
                    totalSessionsToTransfer += wrapper.CombinedSessionsToCopy.Count();
                }
            }

            foreach (PatientWrapper wrapper in patientWrappers)
            {
                if (wrapper.CombinedSessionsToCopy.GetEnumerator().MoveNext())
                {
                    patientCount++;
                    //if there is no matching database client let the user search for the patient
                    if (wrapper.DatabaseClient == null)
                    {
                        // For the second of three patients with a selection, the counter passed to
                        // the dialog is " (2/3)".
                        string counter = String.Format(" ({0}/{1})", patientCount, patientMaxCount);
                        UnknownPatientForm startupSearch = new UnknownPatientForm(wrapper, database, mainLogic.ClientSearch, counter);
                        // The wait cursor is cleared while the modal dialog is open and set again
                        // after it closes.
                        Cursor.Current = Cursors.Default;
                        DialogResult result = startupSearch.ShowDialog();
                        Cursor.Current = Cursors.WaitCursor;
                        if (result == DialogResult.OK)
                        {
                            wrapper.DatabaseClient = startupSearch.DatabaseClient;
                        }
                        //if user decided to not import just that session set the check state to false
                        else if (result == DialogResult.Ignore)
                        {
                            // Only this patient is skipped. The loop goes on with the next patient
                            // that has selected sessions.
                            wrapper.CopyState = CheckState.Unchecked;
                            continue;
                        }
                        //user chose to abort download
                        else if (result == DialogResult.Cancel)
                        {
                            bool beforeCurrentPatient = true;
                            // Cancel keeps the copy state of patients before the current one,
                            // whose transfers have already run, and unchecks the current patient
                            // and every one after it. The break still falls through to the save
                            // and reload below.
                            foreach (PatientWrapper otherWrapper in patientWrappers)
                            {
                                // Uses the same PatientWrapper equality that LoadSessionList uses
                                // for matching.
                                if (Equals(otherWrapper, wrapper))
                                {
                                    beforeCurrentPatient = false;
                                }
                                if (!beforeCurrentPatient)
                                {
                                    otherWrapper.CopyState = CheckState.Unchecked;
                                }
                            }
                            break;
                        }
                    }
                    // The second argument is true unless the keep-data box is ticked.
                    mainLogic.TransferLogic.DoTransfer(new ClientHolder(wrapper.DatabaseClient, wrapper.Patient, wrapper.CombinedSessionsToCopy), !checkBoxKeepData.Checked);
                }
            }

            // The list is saved and then reloaded, so the rows show what is left on the device.
            // Reloaded wrappers equal to old ones keep their database client and check boxes.
            patientList.Save();
            LoadSessionList();
            mainLogic.TransferLogic.OnDownload -= TransferLogicOnOnDownload;

            OnDownload?.Invoke(2, 1);
            mainLogic.InvokeOnChangingModule();

            Cursor.Current = Cursors.Default;
            CanBeDeactivated = true;
        }

        private void TransferLogicOnOnDownload(int current)
        {
            // The received value is raised by one before forwarding, so a report of 0 reaches
            // subscribers as 1 of totalSessionsToTransfer, e.g. "1/7" when seven sessions are
            // selected.
            current++;
            OnDownload?.Invoke(current, totalSessionsToTransfer);
        }

        /// <summary>
        /// Pushes the all-copy state to every wrapper and enables the download button unless the
        /// state is Unchecked. On the first load, LoadSessionList also calls this directly, with
        /// null EventArgs.
        /// </summary>
        private void checkBoxAllCopy_CheckStateChanged(object sender, EventArgs e)
        {
            buttonSync.Enabled = checkBoxAllCopy.CheckState != CheckState.Unchecked;
            // With ThreeState, a click moves Checked to Indeterminate. That state is turned into
            // Unchecked, which re-enters this handler and unchecks all wrappers, so the return
            // skips a second pass.
            if (checkBoxAllCopy.CheckState == CheckState.Indeterminate)
            {
                checkBoxAllCopy.CheckState = CheckState.Unchecked;
                return;
            }

            CheckState checkState = checkBoxAllCopy.CheckState;
            foreach (PatientWrapper wrapper in patientWrappers)
            {
                // Each wrapper's handler is detached while its state is set. Otherwise the
                // all-copy box would be recomputed after every single wrapper in the middle of the
                // loop.
                wrapper.CopyStateChanged -= wrapper_CopyStateChanged;
                wrapper.CopyState = checkState;
                wrapper.CopyStateChanged += wrapper_CopyStateChanged;
            }
        }

        /// <summary>
        /// Runs whenever a wrapper's copy state changes, including through the Ignore and Cancel
        /// paths of the download. It recomputes the all-copy box from all wrappers.
        /// </summary>
        private void wrapper_CopyStateChanged()
        {
            // This handler is detached so that showing the aggregate state does not push it back
            // onto every wrapper.
            checkBoxAllCopy.CheckStateChanged -= checkBoxAllCopy_CheckStateChanged;
            checkBoxAllCopy.CheckState = GetCheckState(GetCopyCheckStates());
            checkBoxAllCopy.CheckStateChanged += checkBoxAllCopy_CheckStateChanged;

            // With no wrappers the aggregate is Unchecked, so the button is disabled.
            buttonSync.Enabled = checkBoxAllCopy.CheckState != CheckState.Unchecked;
        }

        /// <summary>
        /// All Unchecked gives Unchecked, and an empty list also gives Unchecked, which disables
        /// the download button. All Checked gives Checked. Anything else gives Indeterminate, e.g.
        /// [Checked, Unchecked] or [Checked, Indeterminate].
        /// </summary>
        private static CheckState GetCheckState(IEnumerable<CheckState> stateList)
        {
            // The states are materialised once, so the iterator over patientWrappers is not re-run
            // for every count.
            IEnumerable<CheckState> states = stateList as CheckState[] ?? stateList.ToArray();
            // Example: for [Checked, Checked, Unchecked], allChecked is 2 and the unchecked count
            // is 1, while the total is 3. Neither test matches, so the result is Indeterminate.
            int allChecked = states.Select(x => x).Count(x => x == CheckState.Checked);

            if (states.Select(x => x).Count(x => x == CheckState.Unchecked) == states.Count())
            {
                return CheckState.Unchecked;
            }
            if (allChecked == states.Count())
            {
                return CheckState.Checked;
            }

            return CheckState.Indeterminate;
        }

        /// <summary>
        /// Yields each wrapper's state lazily. GetCheckState materialises the states once before
        /// counting.
        /// </summary>
        private IEnumerable<CheckState> GetCopyCheckStates()
        {
            foreach (PatientWrapper wrapper in patientWrappers)
            {
                yield return wrapper.CopyState;
            }
        }

        /// <summary>
        /// Both the panel's and the table's SizeChanged are wired to this handler, so scrolling is
        /// recomputed when either the visible area or the rows change height.
        /// </summary>
        private void panelSessionList_SizeChanged(object sender, EventArgs e)
        {
            int panelSize = panelSessionList.Height;
            int tableSize = tableLayoutPanelSyncList.Height;

            // When the whole table fits, the scroll bar is hidden and both the table position and
            // the value go back to 0.
            if (panelSize >= tableSize)
            {
                vScrollBar.Visible = false;
                tableLayoutPanelSyncList.Location = new Point(0, 0);
                vScrollBar.Value = 0;
            }
            else
            {
                vScrollBar.Visible = true;
                // The table is moved up by the scroll value. With a table of 500 and a panel of
                // 300, the value ranges up to 200.
                vScrollBar.Maximum = tableSize - panelSize;
                // A large step and the thumb both equal one visible page, so for a 300-high panel
                // one page click moves by 300.
                vScrollBar.LargeChange = panelSize;
                vScrollBar.ThumbSize = panelSize;
                // After the panel grows or the table shrinks, the bottom gap is closed by
                // scrolling to the maximum.
                if (tableLayoutPanelSyncList.Bottom < panelSize)
                {
                    vScrollBar.Value = tableSize - panelSize;
                }
                vScrollBar.Invalidate();
            }
        }

        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // For a value of 120, the table's top lies 120 pixels above the panel's top, so the
            // rows from that height on are visible.
            tableLayoutPanelSyncList.Location = new Point(0, -vScrollBar.Value);
        }
        #endregion

        /// <summary>
        /// Attaches databaseClient to every wrapper whose device patient equals hardwareClient. If
        /// no listed wrapper matches, nothing is assigned.
        /// </summary>
        public void SetDataBaseClient(ZALNERO.Common.GeneralHardware.DeviceSync.IPatient hardwareClient, SELDAVEX.Common.DatabaseInterface.IPatient databaseClient)
        {
            // The reload runs before the assignment. If it ran after, a newly listed wrapper would
            // start without this client.
            LoadSessionList();
            foreach (PatientWrapper wrapper in patientWrappers)
            {
                if (wrapper.Patient.Equals(hardwareClient))
                {
                    wrapper.DatabaseClient = databaseClient;
                }
            }
        }

        #region Designer

        /// <summary>
        /// Disposes the designer's component container when disposing; base.Dispose then releases
        /// the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their texts, sizes and positions from this control's
        /// resources. The handlers wired here connect the download button, the all-copy box, the
        /// scroll bar and the size changes to the methods above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SynchronizeControl));
            groupBoxSessionDownload = new ZALNERO.Common.UI.GroupBox();
            checkBoxKeepData = new ZALNERO.Common.UI.CheckBox();
            buttonSync = new ZALNERO.Common.UI.Button();
            panelSessionList = new ZALNERO.Common.UI.Panel();
            tableLayoutPanelSyncList = new ZALNERO.Common.UI.TableLayoutPanel();
            panel1 = new System.Windows.Forms.Panel();
            labelCopyAll = new ZALNERO.Common.UI.Label();
            checkBoxAllCopy = new ZALNERO.Common.UI.CheckBox();
            label7 = new ZALNERO.Common.UI.Label();
            label1 = new ZALNERO.Common.UI.Label();
            label2 = new ZALNERO.Common.UI.Label();
            label3 = new ZALNERO.Common.UI.Label();
            label4 = new ZALNERO.Common.UI.Label();
            label5 = new ZALNERO.Common.UI.Label();
            labelPatientSession = new ZALNERO.Common.UI.Label();
            checkBox1 = new ZALNERO.Common.UI.CheckBox();
            checkBox2 = new ZALNERO.Common.UI.CheckBox();
            checkBox0 = new ZALNERO.Common.UI.CheckBox();
            vScrollBar = new ZALNERO.Common.UI.VScrollBar();
            radioButton4 = new ZALNERO.Common.UI.RadioButton();
            radioButton3 = new ZALNERO.Common.UI.RadioButton();
            checkBox23 = new ZALNERO.Common.UI.CheckBox();
            checkBox22 = new ZALNERO.Common.UI.CheckBox();
            checkBox21 = new ZALNERO.Common.UI.CheckBox();
            checkBox20 = new ZALNERO.Common.UI.CheckBox();
            checkBox19 = new ZALNERO.Common.UI.CheckBox();
            panel3 = new System.Windows.Forms.Panel();
            checkBox15 = new ZALNERO.Common.UI.CheckBox();
            label9 = new ZALNERO.Common.UI.Label();
            tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            panel4 = new System.Windows.Forms.Panel();
            checkBox16 = new ZALNERO.Common.UI.CheckBox();
            label11 = new ZALNERO.Common.UI.Label();
            label12 = new ZALNERO.Common.UI.Label();
            label13 = new ZALNERO.Common.UI.Label();
            label14 = new ZALNERO.Common.UI.Label();
            label15 = new ZALNERO.Common.UI.Label();
            label16 = new ZALNERO.Common.UI.Label();
            label17 = new ZALNERO.Common.UI.Label();
            checkBox17 = new ZALNERO.Common.UI.CheckBox();
            checkBox18 = new ZALNERO.Common.UI.CheckBox();
            checkBox24 = new ZALNERO.Common.UI.CheckBox();
            checkBox25 = new ZALNERO.Common.UI.CheckBox();
            checkBox26 = new ZALNERO.Common.UI.CheckBox();
            checkBox27 = new ZALNERO.Common.UI.CheckBox();
            checkBox28 = new ZALNERO.Common.UI.CheckBox();
            checkBox29 = new ZALNERO.Common.UI.CheckBox();
            checkBox30 = new ZALNERO.Common.UI.CheckBox();
            checkBox31 = new ZALNERO.Common.UI.CheckBox();
            ZALNERO.Common.UI.Label label10 = new ZALNERO.Common.UI.Label();
            groupBoxSessionDownload.SuspendLayout();
            panelSessionList.SuspendLayout();
            tableLayoutPanelSyncList.SuspendLayout();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel4.SuspendLayout();
            SuspendLayout();
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label10.BorderWidth = 1F;
            label10.ForeColor = Color.Black;
            label10.Name = "label10";
            label10.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label10.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label10.SubIndicatorItem01 = true;
            label10.SubText = "";
            label10.SubTextColor = Color.DarkGray;
            // 
            // groupBoxSessionDownload
            // 
            resources.ApplyResources(groupBoxSessionDownload, "groupBoxSessionDownload");
            groupBoxSessionDownload.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            groupBoxSessionDownload.CaptionTextAlign = HorizontalAlignment.Left;
            groupBoxSessionDownload.Controls.Add(checkBoxKeepData);
            groupBoxSessionDownload.Controls.Add(buttonSync);
            groupBoxSessionDownload.Controls.Add(panelSessionList);
            groupBoxSessionDownload.Controls.Add(vScrollBar);
            groupBoxSessionDownload.MakeRoomForImage = false;
            groupBoxSessionDownload.Name = "groupBoxSessionDownload";
            groupBoxSessionDownload.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Caption;
            groupBoxSessionDownload.TabStop = false;
            // 
            // checkBoxKeepData
            // 
            resources.ApplyResources(checkBoxKeepData, "checkBoxKeepData");
            checkBoxKeepData.ForeColor = Color.Black;
            checkBoxKeepData.Name = "checkBoxKeepData";
            checkBoxKeepData.UseVisualStyleBackColor = false;
            // 
            // buttonSync
            // 
            resources.ApplyResources(buttonSync, "buttonSync");
            buttonSync.ImageTransparentColor = Color.Empty;
            buttonSync.Name = "buttonSync";
            buttonSync.Click += buttonDownload_Click;
            // 
            // panelSessionList
            // 
            resources.ApplyResources(panelSessionList, "panelSessionList");
            panelSessionList.Controls.Add(tableLayoutPanelSyncList);
            panelSessionList.Name = "panelSessionList";
            panelSessionList.SizeChanged += panelSessionList_SizeChanged;
            // 
            // tableLayoutPanelSyncList
            // 
            resources.ApplyResources(tableLayoutPanelSyncList, "tableLayoutPanelSyncList");
            tableLayoutPanelSyncList.CellColor = Color.FromArgb(217, 232, 233);
            tableLayoutPanelSyncList.Controls.Add(panel1, 1, 0);
            tableLayoutPanelSyncList.Controls.Add(label1, 0, 1);
            tableLayoutPanelSyncList.Controls.Add(label2, 0, 2);
            tableLayoutPanelSyncList.Controls.Add(label3, 0, 3);
            tableLayoutPanelSyncList.Controls.Add(label4, 0, 4);
            tableLayoutPanelSyncList.Controls.Add(label5, 0, 5);
            tableLayoutPanelSyncList.Controls.Add(labelPatientSession, 0, 0);
            tableLayoutPanelSyncList.Controls.Add(checkBox1, 1, 3);
            tableLayoutPanelSyncList.Controls.Add(checkBox2, 1, 5);
            tableLayoutPanelSyncList.Controls.Add(checkBox0, 1, 2);
            tableLayoutPanelSyncList.ForeColor = Color.Black;
            tableLayoutPanelSyncList.Name = "tableLayoutPanelSyncList";
            tableLayoutPanelSyncList.SizeChanged += panelSessionList_SizeChanged;
            // 
            // panel1
            // 
            panel1.Controls.Add(labelCopyAll);
            panel1.Controls.Add(checkBoxAllCopy);
            panel1.Controls.Add(label7);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // labelCopyAll
            // 
            labelCopyAll.BorderColor = Color.FromArgb(60, 0, 0, 0);
            labelCopyAll.BorderWidth = 1F;
            resources.ApplyResources(labelCopyAll, "labelCopyAll");
            labelCopyAll.ForeColor = Color.Black;
            labelCopyAll.Name = "labelCopyAll";
            labelCopyAll.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelCopyAll.SubIndicatorItem01 = true;
            labelCopyAll.SubText = "";
            labelCopyAll.SubTextColor = Color.DarkGray;
            // 
            // checkBoxAllCopy
            // 
            resources.ApplyResources(checkBoxAllCopy, "checkBoxAllCopy");
            checkBoxAllCopy.ForeColor = Color.Black;
            checkBoxAllCopy.Name = "checkBoxAllCopy";
            checkBoxAllCopy.PaintType = ZALNERO.Common.UI.CheckBox.PaintTypes.Cell;
            checkBoxAllCopy.ThreeState = true;
            checkBoxAllCopy.UseVisualStyleBackColor = true;
            checkBoxAllCopy.CheckStateChanged += checkBoxAllCopy_CheckStateChanged;
            // 
            // label7
            // 
            label7.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label7.BorderWidth = 1F;
            resources.ApplyResources(label7, "label7");
            label7.ForeColor = Color.Black;
            label7.Name = "label7";
            label7.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label7.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label7.SubIndicatorItem01 = true;
            label7.SubText = "";
            label7.SubTextColor = Color.DarkGray;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label1.BorderWidth = 1F;
            label1.ForeColor = Color.Black;
            label1.Name = "label1";
            label1.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label1.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label1.SubIndicatorItem01 = true;
            label1.SubText = "";
            label1.SubTextColor = Color.DarkGray;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label2.BorderWidth = 1F;
            label2.ForeColor = Color.Black;
            label2.Name = "label2";
            label2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label2.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label2.SubIndicatorItem01 = true;
            label2.SubText = "";
            label2.SubTextColor = Color.DarkGray;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label3.BorderWidth = 1F;
            label3.ForeColor = Color.Black;
            label3.Name = "label3";
            label3.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label3.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label3.SubIndicatorItem01 = true;
            label3.SubText = "";
            label3.SubTextColor = Color.DarkGray;
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label4.BorderWidth = 1F;
            label4.ForeColor = Color.Black;
            label4.Name = "label4";
            label4.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label4.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label4.SubIndicatorItem01 = true;
            label4.SubText = "";
            label4.SubTextColor = Color.DarkGray;
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label5.BorderWidth = 1F;
            label5.ForeColor = Color.Black;
            label5.Name = "label5";
            label5.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label5.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label5.SubIndicatorItem01 = true;
            label5.SubText = "";
            label5.SubTextColor = Color.DarkGray;
            // 
            // labelPatientSession
            // 
            resources.ApplyResources(labelPatientSession, "labelPatientSession");
            labelPatientSession.BorderColor = Color.FromArgb(60, 0, 0, 0);
            labelPatientSession.BorderWidth = 1F;
            labelPatientSession.ForeColor = Color.Black;
            labelPatientSession.Name = "labelPatientSession";
            labelPatientSession.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            labelPatientSession.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelPatientSession.SubIndicatorItem01 = true;
            labelPatientSession.SubText = "";
            labelPatientSession.SubTextColor = Color.DarkGray;
            // 
            // checkBox1
            // 
            resources.ApplyResources(checkBox1, "checkBox1");
            checkBox1.ForeColor = Color.White;
            checkBox1.Name = "checkBox1";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(checkBox2, "checkBox2");
            checkBox2.ForeColor = Color.White;
            checkBox2.Name = "checkBox2";
            checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox0
            // 
            resources.ApplyResources(checkBox0, "checkBox0");
            checkBox0.ForeColor = Color.White;
            checkBox0.Name = "checkBox0";
            checkBox0.UseVisualStyleBackColor = true;
            // 
            // vScrollBar
            // 
            resources.ApplyResources(vScrollBar, "vScrollBar");
            vScrollBar.BackColor = Color.Transparent;
            vScrollBar.ForeColor = Color.White;
            vScrollBar.LargeChange = 20;
            vScrollBar.Name = "vScrollBar";
            vScrollBar.TabStop = true;
            vScrollBar.ValueChanged += vScrollBar_ValueChanged;
            // 
            // radioButton4
            // 
            resources.ApplyResources(radioButton4, "radioButton4");
            radioButton4.ForeColor = Color.White;
            radioButton4.Name = "radioButton4";
            radioButton4.TabStop = true;
            radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            resources.ApplyResources(radioButton3, "radioButton3");
            radioButton3.ForeColor = Color.White;
            radioButton3.Name = "radioButton3";
            radioButton3.TabStop = true;
            radioButton3.UseVisualStyleBackColor = true;
            // 
            // checkBox23
            // 
            resources.ApplyResources(checkBox23, "checkBox23");
            checkBox23.ForeColor = Color.White;
            checkBox23.Name = "checkBox23";
            checkBox23.UseVisualStyleBackColor = true;
            // 
            // checkBox22
            // 
            resources.ApplyResources(checkBox22, "checkBox22");
            checkBox22.ForeColor = Color.White;
            checkBox22.Name = "checkBox22";
            checkBox22.UseVisualStyleBackColor = true;
            // 
            // checkBox21
            // 
            resources.ApplyResources(checkBox21, "checkBox21");
            checkBox21.ForeColor = Color.White;
            checkBox21.Name = "checkBox21";
            checkBox21.UseVisualStyleBackColor = true;
            // 
            // checkBox20
            // 
            resources.ApplyResources(checkBox20, "checkBox20");
            checkBox20.ForeColor = Color.White;
            checkBox20.Name = "checkBox20";
            checkBox20.UseVisualStyleBackColor = true;
            // 
            // checkBox19
            // 
            resources.ApplyResources(checkBox19, "checkBox19");
            checkBox19.ForeColor = Color.White;
            checkBox19.Name = "checkBox19";
            checkBox19.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            panel3.Controls.Add(checkBox15);
            panel3.Controls.Add(label9);
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            // 
            // checkBox15
            // 
            resources.ApplyResources(checkBox15, "checkBox15");
            checkBox15.ForeColor = Color.Black;
            checkBox15.Name = "checkBox15";
            checkBox15.PaintType = ZALNERO.Common.UI.CheckBox.PaintTypes.Cell;
            checkBox15.ThreeState = true;
            checkBox15.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label9.BorderWidth = 1F;
            label9.ForeColor = Color.Black;
            label9.Name = "label9";
            label9.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label9.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label9.SubIndicatorItem01 = true;
            label9.SubText = "";
            label9.SubTextColor = Color.DarkGray;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.CellColor = Color.FromArgb(217, 232, 233);
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(panel3, 3, 0);
            tableLayoutPanel1.Controls.Add(label10, 1, 0);
            tableLayoutPanel1.Controls.Add(panel4, 2, 0);
            tableLayoutPanel1.Controls.Add(label12, 0, 1);
            tableLayoutPanel1.Controls.Add(label13, 0, 2);
            tableLayoutPanel1.Controls.Add(label14, 0, 3);
            tableLayoutPanel1.Controls.Add(label15, 0, 4);
            tableLayoutPanel1.Controls.Add(label16, 0, 5);
            tableLayoutPanel1.Controls.Add(label17, 0, 0);
            tableLayoutPanel1.Controls.Add(checkBox17, 2, 3);
            tableLayoutPanel1.Controls.Add(checkBox18, 2, 5);
            tableLayoutPanel1.Controls.Add(checkBox19, 3, 2);
            tableLayoutPanel1.Controls.Add(checkBox20, 3, 3);
            tableLayoutPanel1.Controls.Add(checkBox21, 3, 5);
            tableLayoutPanel1.Controls.Add(checkBox22, 3, 1);
            tableLayoutPanel1.Controls.Add(checkBox23, 3, 4);
            tableLayoutPanel1.Controls.Add(checkBox24, 2, 2);
            tableLayoutPanel1.Controls.Add(checkBox25, 2, 1);
            tableLayoutPanel1.Controls.Add(checkBox26, 2, 4);
            tableLayoutPanel1.Controls.Add(checkBox27, 1, 1);
            tableLayoutPanel1.Controls.Add(checkBox28, 1, 2);
            tableLayoutPanel1.Controls.Add(checkBox29, 1, 3);
            tableLayoutPanel1.Controls.Add(checkBox30, 1, 4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.SizeChanged += panelSessionList_SizeChanged;
            // 
            // panel4
            // 
            panel4.Controls.Add(checkBox16);
            panel4.Controls.Add(label11);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            // 
            // checkBox16
            // 
            resources.ApplyResources(checkBox16, "checkBox16");
            checkBox16.ForeColor = Color.Black;
            checkBox16.Name = "checkBox16";
            checkBox16.PaintType = ZALNERO.Common.UI.CheckBox.PaintTypes.Cell;
            checkBox16.ThreeState = true;
            checkBox16.UseVisualStyleBackColor = true;
            checkBox16.CheckStateChanged += checkBoxAllCopy_CheckStateChanged;
            // 
            // label11
            // 
            resources.ApplyResources(label11, "label11");
            label11.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label11.BorderWidth = 1F;
            label11.ForeColor = Color.Black;
            label11.Name = "label11";
            label11.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label11.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label11.SubIndicatorItem01 = true;
            label11.SubText = "";
            label11.SubTextColor = Color.DarkGray;
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label12.BorderWidth = 1F;
            label12.ForeColor = Color.Black;
            label12.Name = "label12";
            label12.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label12.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label12.SubIndicatorItem01 = true;
            label12.SubText = "";
            label12.SubTextColor = Color.DarkGray;
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label13.BorderWidth = 1F;
            label13.ForeColor = Color.Black;
            label13.Name = "label13";
            label13.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label13.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label13.SubIndicatorItem01 = true;
            label13.SubText = "";
            label13.SubTextColor = Color.DarkGray;
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label14.BorderWidth = 1F;
            label14.ForeColor = Color.Black;
            label14.Name = "label14";
            label14.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label14.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label14.SubIndicatorItem01 = true;
            label14.SubText = "";
            label14.SubTextColor = Color.DarkGray;
            // 
            // label15
            // 
            resources.ApplyResources(label15, "label15");
            label15.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label15.BorderWidth = 1F;
            label15.ForeColor = Color.Black;
            label15.Name = "label15";
            label15.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label15.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label15.SubIndicatorItem01 = true;
            label15.SubText = "";
            label15.SubTextColor = Color.DarkGray;
            // 
            // label16
            // 
            resources.ApplyResources(label16, "label16");
            label16.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label16.BorderWidth = 1F;
            label16.ForeColor = Color.Black;
            label16.Name = "label16";
            label16.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label16.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label16.SubIndicatorItem01 = true;
            label16.SubText = "";
            label16.SubTextColor = Color.DarkGray;
            // 
            // label17
            // 
            resources.ApplyResources(label17, "label17");
            label17.BorderColor = Color.FromArgb(60, 0, 0, 0);
            label17.BorderWidth = 1F;
            label17.ForeColor = Color.Black;
            label17.Name = "label17";
            label17.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Cell;
            label17.RequiredIndicatorAlign = ContentAlignment.TopRight;
            label17.SubIndicatorItem01 = true;
            label17.SubText = "";
            label17.SubTextColor = Color.DarkGray;
            // 
            // checkBox17
            // 
            resources.ApplyResources(checkBox17, "checkBox17");
            checkBox17.ForeColor = Color.White;
            checkBox17.Name = "checkBox17";
            checkBox17.UseVisualStyleBackColor = true;
            // 
            // checkBox18
            // 
            resources.ApplyResources(checkBox18, "checkBox18");
            checkBox18.ForeColor = Color.White;
            checkBox18.Name = "checkBox18";
            checkBox18.UseVisualStyleBackColor = true;
            // 
            // checkBox24
            // 
            resources.ApplyResources(checkBox24, "checkBox24");
            checkBox24.ForeColor = Color.White;
            checkBox24.Name = "checkBox24";
            checkBox24.UseVisualStyleBackColor = true;
            // 
            // checkBox25
            // 
            resources.ApplyResources(checkBox25, "checkBox25");
            checkBox25.ForeColor = Color.White;
            checkBox25.Name = "checkBox25";
            checkBox25.ThreeState = true;
            checkBox25.UseVisualStyleBackColor = true;
            // 
            // checkBox26
            // 
            resources.ApplyResources(checkBox26, "checkBox26");
            checkBox26.ForeColor = Color.White;
            checkBox26.Name = "checkBox26";
            checkBox26.ThreeState = true;
            checkBox26.UseVisualStyleBackColor = true;
            // 
            // checkBox27
            // 
            resources.ApplyResources(checkBox27, "checkBox27");
            checkBox27.ForeColor = Color.White;
            checkBox27.Name = "checkBox27";
            checkBox27.ThreeState = true;
            checkBox27.UseVisualStyleBackColor = true;
            // 
            // checkBox28
            // 
            resources.ApplyResources(checkBox28, "checkBox28");
            checkBox28.ForeColor = Color.White;
            checkBox28.Name = "checkBox28";
            checkBox28.UseVisualStyleBackColor = true;
            // 
            // checkBox29
            // 
            resources.ApplyResources(checkBox29, "checkBox29");
            checkBox29.ForeColor = Color.White;
            checkBox29.Name = "checkBox29";
            checkBox29.UseVisualStyleBackColor = true;
            // 
            // checkBox30
            // 
            resources.ApplyResources(checkBox30, "checkBox30");
            checkBox30.ForeColor = Color.White;
            checkBox30.Name = "checkBox30";
            checkBox30.ThreeState = true;
            checkBox30.UseVisualStyleBackColor = true;
            // 
            // checkBox31
            // 
            resources.ApplyResources(checkBox31, "checkBox31");
            checkBox31.ForeColor = Color.White;
            checkBox31.Name = "checkBox31";
            checkBox31.UseVisualStyleBackColor = true;
            // 
            // SynchronizeControl
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            BackColor = Color.WhiteSmoke;
            Controls.Add(groupBoxSessionDownload);
            Name = "SynchronizeControl";
            groupBoxSessionDownload.ResumeLayout(false);
            groupBoxSessionDownload.PerformLayout();
            panelSessionList.ResumeLayout(false);
            panelSessionList.PerformLayout();
            tableLayoutPanelSyncList.ResumeLayout(false);
            tableLayoutPanelSyncList.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
