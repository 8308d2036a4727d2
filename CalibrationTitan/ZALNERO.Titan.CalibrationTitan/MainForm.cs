/*
 * Hosts the calibration UI and switches between real and simulated hardware. The constructor
 * builds one SelectionControl per calibration group, with a radio button for each of the group's
 * controls. Selecting a button moves that control's UI into groupBoxActive and activates it on the
 * current hardware; mainControl is reached the same way through radioButtonMain. Unsaved edits set
 * valuesChanged, which adds an asterisk to the title and triggers a save prompt on close.
 * Program.Main sets ServiceMode before building the form, because the constructor reads it.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.StandardCommunication.Tools;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.CalibrationUi;
using ZALNERO.Common.UI.CalibrationUi.Hardware;
using ZALNERO.Titan.CalibrationTitan.CalibrationGroups;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using RadioButton = ZALNERO.Common.UI.RadioButton;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using PlatformResources = Seldavex.Titan.TitanPlatformCalibration.Properties.Resources;

namespace ZALNERO.Titan.CalibrationTitan
{
	/// <summary>
	/// The Main Window
	/// </summary>
	public sealed partial class MainForm : GradientForm
	{
		/// <summary>
		/// The control shown in groupBoxActive; null until the first radio button is checked, and
		/// briefly null during SaveCalibration.
		/// </summary>
		private ICalibrationControl currentCalibrationControl;
		private RadioButton currentRadioButton;
		private readonly IGeneralHardware realHardware;
		private readonly IGeneralHardware simulatedHardware;
		/// <summary>
		/// Points at either realHardware or simulatedHardware; only ChangeHardwareType swaps it.
		/// </summary>
		private IGeneralHardware hardware;
		private readonly string title;
		private bool valuesChanged;
		private string connectionStatus;
		private readonly TraceLogger logger = new TraceLogger();

		private delegate void CalibrationSetupProbeShulderBoxStatusChangedDelegate(bool probeStatusOn, bool shoulderBoxStatusOn);

		ILoggerManager manager;

		IProbeShoulderBoxStatus probeShoulderBoxStatus;
		/// <summary>
		/// Starts with an empty handler, so FormClosing can raise it without a null check.
		/// </summary>
		public event LeaveCalibrationModeDelegate LeaveCalibrationMode = () => {};
		public delegate void LeaveCalibrationModeDelegate();
		public MainForm()
		{
			// the two top output MP's value have changed. TP2 is skipped
			HardwareNames.OutputMps = new[] {"TP4/MP2.", "TP5/MP9."};
			// These static values are replaced for the whole process before any hardware or group
			// below is created.
			HardwareNames.OutputVoltage = "3";

			InitializeComponent();

			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			DoubleBuffered = true;
			// Captures the designer caption before UpdateTitle first appends a status, so the
			// suffixes never pile up.
			title = Text;
			connectionStatus = "Disconnected";
			UpdateTitle();

			// hardware
			TitanHwCreator.DataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\Titan Suite\";
			// Both instances live as long as the form, and both report ConnectionLost to the same
			// handler, whichever one is active.
			realHardware = TitanHwCreator.CreateHardware(PcConnectionType.PcControlled);
			simulatedHardware = TitanHwCreator.CreateSimulatedHardware();
			realHardware.ConnectionLost += hardware_ConnectionLost;
			simulatedHardware.ConnectionLost += hardware_ConnectionLost;
			hardware = realHardware;
			hardware.GetInterface<ICalibrationManager>(); // this does the subscription to measurement done events
			SetupLogging();

			// main control
			panelLeft.SuspendLayout();
			// Each AddGroup call below appends one SelectionControl to panelLeft, in the order
			// written.
			panelLeft.Controls.Remove(selectionControl1); // this was a dummy
			AddGroup(new HardwareGroup());
			AddGroup(new GeneralGroup(ServiceMode));
			AddGroup(new ImpedanceGroup());
			AddGroup(new DpGroup());
			AddGroup(new AbrisGroup());
			AddGroup(new TeoaeGroup());
            AddGroup(new TestGroup());
			AddGroup(new MiscGroup(ServiceMode));
			panelLeft.ResumeLayout();

			mainControl.MainForm = this;

			// Lets radioButton_CheckedChanged handle mainControl through Tag like any other
			// calibration control.
			radioButtonMain.Tag = mainControl;

			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
		}

        /// <summary>
        /// Anyone may set it, but only MainForm can read it.
        /// </summary>
        public static bool ServiceMode {
            private get;
            set;
        }

		/// <summary>
		/// Deactivates the shown control and disconnects the old hardware before switching, then
		/// wires up the new hardware and reactivates the same control on it. An unknown type throws
		/// only after that teardown has happened.
		/// </summary>
		internal void ChangeHardwareType(HardwareType type)
		{
			currentCalibrationControl.Deactivate();
			hardware.Disconnect();
			switch (type)
			{
				case HardwareType.Simulation:
					hardware = simulatedHardware;
					break;
				case HardwareType.Titan:
					hardware = realHardware;
					break;
				default:
					throw new ArgumentException();
			}
			hardware.GetInterface<ICalibrationManager>(); // this does the subscription to measurement done events
			SetupLogging();
			currentCalibrationControl.Activate(hardware);
		}

		internal void ValuesSaved()
		{
			valuesChanged = false;
			UpdateTitle();
		}

		/// <summary>
		/// Each radio button carries its ICalibrationControl in Tag, which the check handler reads.
		/// Null entries in group.Controls get no button.
		/// </summary>
		private void AddGroup(ICalibrationGroup group)
		{
			SelectionControl button = new SelectionControl
				{
					Text = group.ToString(),
					Tag = group,
					TabStop = false,
				};

			button.Name += group.ToString();
			mainControl.ValuesChanged += calibrationControl_ValuesChanged;
			foreach (ICalibrationControl cc in group.Controls)
			{
			    if (cc == null) 
			        continue;
			    string text = cc.ToString();

			    // 0x97 by 0x18 is 151 by 24 pixels.
			    RadioButton radioButton = new RadioButton
			        {
			            Size = new System.Drawing.Size(0x97, 0x18),
			            Margin = new Padding(0),
			            Text = text,
			            Appearance = Appearance.Button,
			            Tag = cc,
			            TabStop = false,
			        };
			    radioButton.Name += text;
			    radioButton.CheckedChanged += radioButton_CheckedChanged;

			    button.AddControl(radioButton);
			    cc.ValuesChanged += calibrationControl_ValuesChanged;
			}

			button.AllControlsAdded();
			panelLeft.Controls.Add(button);
		}

		/// <summary>
		/// The flag is set on whatever thread raised the event. Only the title update is
		/// marshalled, synchronously, to the UI thread.
		/// </summary>
		private void calibrationControl_ValuesChanged()
		{
			valuesChanged = true;

			if (InvokeRequired)
			{
				Invoke(new ValuesChangedDelegate(calibrationControl_ValuesChanged));
				return;
			}

			UpdateTitle();
		}

		private void UpdateTitle()
		{
			// With a title of "Calibration", an edit while connected shows "Calibration* -
			// Connected".
			if (valuesChanged)
				Text = title + "* - " + connectionStatus;
			else
				Text = title + " - " + connectionStatus;
		}

		/// <summary>
		/// Cancel in the save prompt stops the close. Otherwise LeaveCalibrationMode is raised
		/// while the hardware is still connected, and the hardware is disconnected afterwards.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			DialogResult res = PromptSaveChanges();
			if (res == DialogResult.Cancel)
			{
				e.Cancel = true;
				return;
			}

			if (currentCalibrationControl != null)
				currentCalibrationControl.Deactivate();

			if (hardware.Connected)
			{
				LeaveCalibrationMode();

				hardware.Disconnect();
			}
		}

		/// <summary>
		/// Runs on both check and uncheck, but acts only when checked. The handler unchecks the
		/// previous button itself, and that re-entry does nothing because that button is then
		/// unchecked.
		/// </summary>
		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = (RadioButton)sender;
			if (radioButton.Checked)
			{
				// With no connection, only the main view may be shown, so any other choice is sent
				// back to radioButtonMain.
				if (hardware.Connected == false && radioButton != radioButtonMain)
				{
					radioButton.Checked = false;
					// Show MainControl
					radioButtonMain.Checked = true;
					return;
				}

				if (currentRadioButton != null && currentRadioButton != radioButton)
				{
					// Deactivate previous ICalibrationControl
					currentRadioButton.Checked = false;
					currentCalibrationControl.Deactivate();
				}

				currentRadioButton = radioButton;
				currentCalibrationControl = (ICalibrationControl)radioButton.Tag;
				Control c = currentCalibrationControl.Ui;
				c.Dock = DockStyle.Fill;
				groupBoxActive.Controls.Clear();
				groupBoxActive.Controls.Add(c);
				groupBoxActive.Text = c.ToString();

				try
				{
					currentCalibrationControl.Activate(hardware);
				}
				catch (NotSupportedException)
				{
					currentCalibrationControl.Deactivate();
					currentCalibrationControl.Ui.Enabled = false;
				}
				catch (OperationCanceledException)
				{
					Close();
				}
			}
		}

        /// <summary>
        /// Called from outside the form. The status subscription made here is undone in
        /// ConnectionLost.
        /// </summary>
        public void ConnectionEstablished()
        {
	        connectionStatus = "Connected";
	        UpdateTitle();

	        // Shoulder box and probe status
	        probeShoulderBoxStatus = hardware.GetInterface< IProbeShoulderBoxStatus >();
	        probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += calibrationSetup_ProbeShoulderBoxStatusChanged;
        }

		/// <summary>
		/// BeginInvoke does not wait for the UI thread. Each label is a resource prefix plus a
		/// state. A shoulder box status outside the three cases leaves only the prefix, and any
		/// nonzero cable status reads as short.
		/// </summary>
		private void calibrationSetup_ProbeShoulderBoxStatusChanged( bool probeStatusOn, bool shoulderBoxStatusOn )
		{
			if(InvokeRequired) {
				BeginInvoke( new CalibrationSetupProbeShulderBoxStatusChangedDelegate( calibrationSetup_ProbeShoulderBoxStatusChanged ), 
							 new object[] { probeStatusOn, shoulderBoxStatusOn });
				return;
			}

			labelShoulderBox.Text = PlatformResources.ShoulderBox;
			if(shoulderBoxStatusOn) {
				switch( probeShoulderBoxStatus.ShoulderBoxStatus ) {
					case ZALNERO.Common.GeneralHardware.Auxiliary.ShoulderBoxStatus.Undefined:
						labelShoulderBox.Text += PlatformResources.ShoulderBoxStatus_Undefined;
						break;
					case ZALNERO.Common.GeneralHardware.Auxiliary.ShoulderBoxStatus.Imp:
						labelShoulderBox.Text += PlatformResources.Imp;
						break;
					case ZALNERO.Common.GeneralHardware.Auxiliary.ShoulderBoxStatus.Abr:
						labelShoulderBox.Text += PlatformResources.Abr;
						break;
				}
			}
			else {
				labelShoulderBox.Text += PlatformResources.None;
			}

			labelProbe.Text = PlatformResources.Probe;
			if(probeStatusOn) {
				labelProbe.Text += PlatformResources.Ipsi;
			}
			else {
				labelProbe.Text += PlatformResources.None;
			}

			var shortCableStatus = probeShoulderBoxStatus.ShortExtensionCableStatus;
			if (shortCableStatus == 0)
				labelCable.Text = PlatformResources.Cable + PlatformResources.None;
			else 			
				labelCable.Text = PlatformResources.Cable + PlatformResources.Short;

		}

		public void ConnectionLost()
		{
			if(probeShoulderBoxStatus != null) {
				probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= calibrationSetup_ProbeShoulderBoxStatusChanged;
			}

			labelShoulderBox.Text = PlatformResources.ShoulderBox + PlatformResources.NoHardware;
			labelProbe.Text = PlatformResources.Probe + PlatformResources.NoHardware;
			labelCable.Text = PlatformResources.Cable + PlatformResources.NoHardware;

			connectionStatus = "Disconnected";
			UpdateTitle();
		}

		/// <summary>
		/// Forcing radioButtonMain runs the check handler, which deactivates whatever calibration
		/// control was shown.
		/// </summary>
		private void hardware_ConnectionLost()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ConnectionLostDelegate(hardware_ConnectionLost));
				return;
			}

			ConnectionLost();

			radioButtonMain.Checked = true;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Returns OK without asking when nothing changed. Yes saves, and No discards and reloads
		/// mainControl. Cancel sets DialogResult to None so a button-driven close doesn't go
		/// through.
		/// </summary>
		private DialogResult PromptSaveChanges()
		{
			if (valuesChanged == false)
				return DialogResult.OK;

			DialogResult res = MessageBox.Show(ZALNERO.Common.UI.CalibrationUi.Properties.Resources.SaveChanges, ZALNERO.Common.UI.CalibrationUi.Properties.Resources.SaveChangesHeader, MessageBoxButtons.YesNoCancel);
			switch (res)
			{
				case DialogResult.Yes:
					SaveCalibration();
					valuesChanged = false;
					break;
				case DialogResult.No:
					valuesChanged = false;
					mainControl.Reload();
					break;
				default:
					DialogResult = DialogResult.None;
					break;
			}

			return res;
		}

		/// <summary>
		/// If mainControl.SaveSucceeded is false, valuesChanged stays true, so the Close below
		/// prompts again in FormClosing.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (valuesChanged)
				SaveCalibration();
			if (mainControl.SaveSucceeded)
				valuesChanged = false;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (valuesChanged)
				SaveCalibration();
			if (mainControl.SaveSucceeded)
				valuesChanged = false;

			UpdateTitle();
		}

		/// <summary>
		/// The shown control is deactivated during mainControl.Save and then reactivated on the
		/// same hardware.
		/// </summary>
		private void SaveCalibration()
		{
			ICalibrationControl activeCalibrationControl = currentCalibrationControl;
			if (currentCalibrationControl != null)
			{
				currentCalibrationControl.Deactivate();
				currentCalibrationControl = null;
			}
			mainControl.Save();
			currentCalibrationControl = activeCalibrationControl;
			currentCalibrationControl.Activate(hardware);
		}

		/// <summary>
		/// Only works in service mode. Detaching from the previous manager first keeps the logger
		/// from staying attached to both hardware objects after a switch.
		/// </summary>
		private void SetupLogging()
		{
			if(ServiceMode == false)
				return;
			if(manager != null)
				manager.Loggers -= logger.Logger;
			manager = hardware.GetInterface<ILoggerManager>();
			if(manager != null) {
				manager.EnableLogging = true;
				manager.Loggers += logger.Logger;
			}
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			// Checking the main button shows and activates mainControl through the check handler.
			radioButtonMain.Checked = true;
		}

	}

	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
		    // Must be set before new MainForm(), whose constructor reads it.
		    MainForm.ServiceMode = IsServiceMode();
			Application.Run(new MainForm());
			AutoDispose.Cleanup();
		}

	    /// <summary>
	    /// "/Service" becomes "/service" and trims to "service", so it matches. "--service " keeps
	    /// its trailing space after trimming and does not match.
	    /// </summary>
	    private static bool IsServiceMode()
	    {
	        var args = Environment.GetCommandLineArgs();
            foreach (string arg in args) {
                if (arg.ToLower().Trim(new[] {'/', '-'}) == "service")
                    return true;
            }
            return false;
	    }
	}
}
