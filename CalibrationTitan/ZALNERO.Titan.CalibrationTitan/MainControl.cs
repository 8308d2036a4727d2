/*
 * Hosts the main calibration screen for Titan hardware: it connects, switches the device into
 * calibration mode, shows version and calibration-date information, and moves calibration data
 * between the device and .cal files. Activate must run before any button handler, because it fills
 * the hardware, calibrationManager, calibrationInformation and localSettings fields those handlers
 * use. A successful connect runs SetConnectionActive, which enables the controls and reads the
 * version labels. Edits to the next calibration date and the contact go straight into
 * calibrationInformation and raise ValuesChanged. Writing and reading go through
 * calibrationManager and report back to the owning MainForm.
 */
using System;
using System.Reflection;
using ZALNERO.Common.CommonTools.VersionTools;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Calibration;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.CalibrationUi;
using ZALNERO.Common.UI.CalibrationUi.Properties;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware;
using System.Windows.Forms;
using System.Xml;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using PlatformResources = Seldavex.Titan.TitanPlatformCalibration.Properties.Resources;

namespace ZALNERO.Titan.CalibrationTitan
{
    public partial class MainControl : UserControlBase, ICalibrationControl
    {
        /// <summary>
        /// Set through the MainForm property; this object receives connection, hardware-type and
        /// save notifications.
        /// </summary>
        private MainForm mainForm;
        private IGeneralHardware hardware;
        private ICalibrationInformation calibrationInformation;
        private ICalibrationManager calibrationManager;

        /// <summary>
        /// Starts with an empty delegate, so raising it never needs a null check even when no one
        /// has subscribed.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged = delegate{};

        /// <summary>
        /// The label texts captured in the constructor serve as format templates. The labels
        /// themselves are later overwritten with formatted results, so the templates must be kept
        /// here.
        /// </summary>
        private readonly string hardwareVersionString;
        private readonly string firmwareVersionString;
        private readonly string lastCalibrationDateText;
        private readonly string nextCalibrationDateText;

        private ILocalSettings localSettings;
        /// <summary>
        /// Zero means no password. Activate reads it from local settings, and the change-password
        /// form receives it.
        /// </summary>
        private int passwordCode;
        /// <summary>
        /// True until the first Activate gets past the password prompt. Only that first activation
        /// prompts and connects automatically.
        /// </summary>
        private bool first = true;
        /// <summary>
        /// Reset at the start of each Save and set only when the device write succeeded.
        /// buttonWriteHw_Click checks it afterwards.
        /// </summary>
        private bool saveSucceeded;

        public MainControl()
        {
            InitializeComponent();

            // This must run after InitializeComponent, because the resource-provided label texts
            // only exist once the controls are built.
            hardwareVersionString = labelHardwareVersion.Text;
            firmwareVersionString = labelFirmwareVersion.Text;
            lastCalibrationDateText = labelLastCalibrationDate.Text;
            nextCalibrationDateText = labelNextCalibrationDate.Text;
        }

        internal MainForm MainForm
        {
            set
            {
                mainForm = value;
                // Subscribing here ties leaving calibration mode to the form's event for the
                // lifetime of this control.
                mainForm.LeaveCalibrationMode += mainForm_LeaveCalibrationMode;
            }
        }

        private void mainForm_LeaveCalibrationMode()
        {
            try
            {
                // A DspNotBootedException is swallowed, so a device whose DSP never booted can
                // still leave calibration mode without an error.
                calibrationManager.SetCalibrationMode(false);
            }
            catch (DspNotBootedException)
            {
            }
        }

        public void Activate(IGeneralHardware newHardware)
        {
            // Detaches the loss handler from the previously active hardware, if any, before the
            // field is replaced.
            if (hardware != null) hardware.ConnectionLost -= hardware_ConnectionLost;
            hardware = newHardware;

            calibrationManager = newHardware.GetInterface<ICalibrationManager>();
            calibrationInformation = newHardware.GetInterface<ICalibrationInformation>();
            localSettings = newHardware.GetInterface<ILocalSettings>();

            if (first)
            {
                if (localSettings != null)
                {
                    var passwordElement = localSettings.Root.SelectSingleNode("Calibration/Password");

                    // A missing Calibration/Password element counts as 0, so no prompt is shown.
                    passwordCode = passwordElement == null ? 0 : XmlConvert.ToInt32(passwordElement.InnerText);

                    // Cancelling the prompt throws before first is cleared, so the next activation
                    // prompts again.
                    if (passwordCode != 0)
                        if (new PromptPasswordForm(passwordCode).ShowDialog() == DialogResult.Cancel) 
                            throw new OperationCanceledException();
                }

                // Connects immediately on first activation by reusing the click handler. Its
                // sender and event arguments are not used.
                buttonConnect_Click(null, null);
                first = false;
            }

            // Subscribed after the optional automatic connect, so a loss during the connect above
            // does not reach this handler.
            hardware.ConnectionLost += hardware_ConnectionLost;
            buttonConnect.Select();
        }

        public void Deactivate()
        {
            hardware = null;
        }

        internal bool SaveSucceeded
        {
            get { return saveSucceeded; }
        }

        public Control Ui
        {
            get { return this; }
        }

        public void Save()
        {
            saveSucceeded = false;
            // The splash is closed on both the success and failure paths before any message box
            // appears.
            Splash.ShowSplash(Resources.SavingCalibration, null, SplashSize.Small);
            try
            {
                calibrationManager.Save();
            }
            catch (System.IO.IOException)
            {
                var failText = new System.Text.StringBuilder(PlatformResources.ErrorSavingFailed);
                // ErrorCodeSave is read as bit flags, and each set bit adds one line. For example,
                // Probe plus Cable appends two lines and skips ShoulderBox.
                var errorCodeSave = calibrationManager.ErrorCodeSave;
                if ((errorCodeSave & ErrorCodeSave.Probe) != 0)
                {
                    failText.AppendLine(PlatformResources.ErrorCodeSave_Probe);
                }
                if ((errorCodeSave & ErrorCodeSave.ShoulderBox) != 0)
                {
                    failText.AppendLine(PlatformResources.ErrorCodeSave_ShoulderBox);
                }
                if ((errorCodeSave & ErrorCodeSave.Cable) != 0)
                {
                    failText.AppendLine(PlatformResources.ErrorCodeSave_Cable);
                }
                Splash.CloseSplash();
                if (MessageBox.Show(failText.ToString(), PlatformResources.ErrorSaving,
                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
                {
                    // Retry calls Save recursively, which resets saveSucceeded and shows the
                    // splash again. The result of the retried attempt is what buttonWriteHw_Click
                    // sees.
                    Save();
                }
                return;
            }
            saveSucceeded = true;
            Splash.CloseSplash();
            MessageBox.Show(ZALNERO.Common.UI.CalibrationUi.Properties.Resources.ValuesWrittenSuccessfully, ZALNERO.Common.UI.CalibrationUi.Properties.Resources.OperationSucceeded);
        }

        public void Reload()
        {
            try
            {
                // A CommandFailedException is reported to the user and not rethrown.
                // buttonReadHw_Click then decides from hardware.Connected whether to refresh.
                calibrationManager.Reload();
            }
            catch (CommandFailedException)
            {
                MessageBox.Show(PlatformResources.ErrorReloadMessage, PlatformResources.ErrorReloadHeading);
            }
        }

        public override string ToString()
        {
            // The returned text is the name of this control whenever it is turned into a string.
            return "Main";
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            bool connected;
            try
            {
                // A timeout or command failure during connect counts as not connected, so the code
                // below still runs SetConnectionActive(false).
                connected = hardware.Connect();
            }
            catch (TimeoutException)
            {
                MessageBox.Show("While trying to connect to the titan a timeout oucured.");
                connected = false;
            }
            catch (CommandFailedException error)
            {
                MessageBox.Show(ErrorCodeTranslator.Translate(error.ErrorCode));
                connected = false;
            }

            if (connected)
            {
                mainForm.ConnectionEstablished();

                try
                {
                    // Failure to enter calibration mode disconnects again and clears connected, so
                    // the controls stay disabled.
                    calibrationManager.SetCalibrationMode(true);

                    labelLastCalibrationDate.Text = string.Format(lastCalibrationDateText, calibrationInformation.LastCalibrationDate.Date.ToLongDateString());
                    labelNextCalibrationDate.Text = string.Format(nextCalibrationDateText, 
                        calibrationInformation.NextCalibrationDate.Date.ToLongDateString());
                }
                catch (DspNotBootedException)
                {
                    try { hardware.Disconnect();}
                    catch (DspNotBootedException) {}

                    MessageBox.Show("The DSP in the Titan did not boot in calibration mode try to upload new firmware an connect again.");
                    connected = false;
                }
                catch (TimeoutException)
                {
                    try
                    {
                        hardware.Disconnect();
                    }
                    catch (DspNotBootedException) {}
                    catch (TimeoutException) { }

                    MessageBox.Show("While trying to boot the titan in calibration mode a time out oucured.");
                    connected = false;
                }

                if (connected)
                {
                    var setup = hardware.GetInterface<IHardwareSetup>();
                    // The setup values fill the version labels here. SetConnectionActive then
                    // calls ReadValues, which overwrites them when the hardware offers
                    // IVersionInfo.
                    setup.Load();

                    labelHardwareVersion.Text = string.Format(hardwareVersionString, setup["HardwareVersion"]);
                    labelFirmwareVersion.Text = string.Format(firmwareVersionString, setup["FirmwareVersion"]);
                }
            }
            else
            {
                mainForm.ConnectionLost();
            }

            SetConnectionActive(connected);
        }

        private void SetConnectionActive(bool active)
        {
            groupBoxVersions.Enabled = active;
            groupBoxCalibrationInformation.Enabled = active;
            buttonWriteHw.Enabled = active;
            buttonReadHw.Enabled = active;
            buttonImport.Enabled = active;
            buttonSave.Enabled = active;
            // Connect is enabled exactly when everything else is disabled, so the user can only
            // reconnect while disconnected.
            buttonConnect.Enabled = !active;

            if (active)
            {
                ReadValues();
            }
        }

        private void hardware_ConnectionLost()
        {
            // The event may be raised off the UI thread. BeginInvoke re-enters this method on the
            // control's thread and returns without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new ConnectionLostDelegate(hardware_ConnectionLost));
                return;
            }

            SetConnectionActive(false);
        }

        private void HardwareTypeChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and CheckedChanged fires for the one being
            // cleared as well. Both calls report the newly checked type.
            if (radioButtonTitanHardware.Checked)
            {
                mainForm.ChangeHardwareType(HardwareType.Titan);
            }
            else if (radioButtonSimulatedHardware.Checked)
            {
                mainForm.ChangeHardwareType(HardwareType.Simulation);
            }
        }

        private void MainControl_Load(object sender, EventArgs e)
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            var versionDate = VersionHelper.GetDatetimeFromVersion(version);
            // ToString(4) shows all four version parts, for example 2.1.0.15. The tooltips use
            // {0:D}, the long date pattern of the build date.
            labelApplicationVersion.Text = version.ToString(4);

            var toolTip = new ZALNERO.Common.UI.ToolTip { AutoPopDelay = 5000 };
            toolTip.SetToolTip(labelApplicationVersion, string.Format("Build date: {0:D}", versionDate));
            toolTip.SetToolTip(labelApplicationVersionTitle, string.Format("Build date: {0:D}", versionDate));
        }

        private void buttonWriteHw_Click(object sender, EventArgs e)
        {
            Save();
            // Save reports its own errors, so the form is notified only when saveSucceeded is
            // true.
            if (saveSucceeded)
                mainForm.ValuesSaved();
        }

        private void buttonReadHw_Click(object sender, EventArgs e)
        {
            Reload();
            // The values are re-read and success is reported only while the device is still
            // connected after Reload.
            if (hardware.Connected)
            {
                ReadValues();
                MessageBox.Show(ZALNERO.Common.UI.CalibrationUi.Properties.Resources.ValuesReadSuccessfully, ZALNERO.Common.UI.CalibrationUi.Properties.Resources.OperationSucceeded);
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = @"Calibration files (*.cal)|*.cal|All files (*.*)|*.*",
                CheckFileExists = true,
                DefaultExt = "cal",
                Multiselect = false
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Any exception from importing is shown as an invalid file format, whatever
                    // its cause.
                    hardware.GetInterface<ICalibrationData>().SetAllCalibrationData(dialog.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show(ZALNERO.Common.UI.CalibrationUi.Properties.Resources.InvalidFileFormat, ZALNERO.Common.UI.CalibrationUi.Properties.Resources.InvalidFileFormatHeader);
                }
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                Filter = @"Calibration files (*.cal)|*.cal|All files (*.*)|*.*",
                DefaultExt = "cal",
                OverwritePrompt = true
            };

            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            // Exports the device's calibration data to the chosen file. Cancelling the dialog
            // returns earlier without touching the hardware.
            hardware.GetInterface<ICalibrationData>().GetAllCalibrationData(dialog.FileName);
        }

        private void buttonChangePassword_Click(object sender, EventArgs e)
        {
            var newPaswordForm = new NewPasswordForm(passwordCode);
            if (newPaswordForm.ShowDialog() == DialogResult.OK)
            {
                var newPassword = newPaswordForm.NewPassword;

                var passwordElement = localSettings.Root.AutoGetElement("Calibration/Password");
                // An empty password is stored as 0, which Activate treats as no password. Any
                // other password is stored as its string hash code written as an integer.
                passwordElement.InnerText = newPassword == "" ? "0" : XmlConvert.ToString(newPassword.GetHashCode());

                localSettings.Save();
            }
        }

        private void dateTimePickerNextCalibrationDate_ValueChanged(object sender, EventArgs e)
        {
            // The early return keeps ValuesChanged from firing when the picker shows the value
            // already stored.
            if (dateTimePickerNextCalibrationDate.Value == calibrationInformation.NextCalibrationDate)
                return;

            calibrationInformation.NextCalibrationDate = dateTimePickerNextCalibrationDate.Value;
            ValuesChanged();
        }

        private void textBoxContact_TextChanged(object sender, EventArgs e)
        {
            // Same guard as the date picker: typing that leaves the stored contact unchanged
            // raises nothing.
            if (textBoxContact.Text == calibrationInformation.CalibrationContact)
                return;

            calibrationInformation.CalibrationContact = textBoxContact.Text;
            ValuesChanged();
        }

        private void ReadValues()
        {
            var info = hardware.GetInterface<IVersionInfo>();
            if (info != null)
            {
                // In the pattern, {1:00} pads to two digits and {2:0000} to four, so 2 and 34
                // appear as 02 and 0034. {0:#} prints nothing for a zero value.
                var hardwareVersion = VersionHelper.FormatVersion(info.HardwareVersion, "{0:#}.{1:00}.{2:0000}");
                // The hardware template receives the product name as a second argument, which it
                // may use or ignore.
                labelHardwareVersion.Text = string.Format(hardwareVersionString, hardwareVersion, hardware.ProductName);

                var firmwareVersion = VersionHelper.FormatVersion(info.FirmwareVersion, "{0:#}.{1:00}.{2:0000}.{3:0000}");
                labelFirmwareVersion.Text = string.Format(firmwareVersionString, firmwareVersion);
            }

            // Only the last calibration date is refreshed here. The next date is set during
            // connect.
            if (calibrationInformation != null)
            {
                labelLastCalibrationDate.Text = string.Format(lastCalibrationDateText, calibrationInformation.LastCalibrationDate.ToLongDateString());
            }
        }

    }
}
