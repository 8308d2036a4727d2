/*
 * Drives a single-window Titan firmware update: it lists detected devices, shows the device's
 * firmware version beside the versions of the bundled images, and sends those images when asked.
 * Picking a device runs FirmwareUpgrader.CheckFirmwareVersion, which loads the bundled images into
 * that device's MCU and DSP upgrade objects; the version labels and the send step both depend on
 * that load having succeeded. currentHardware is the state shared by the selection handler and the
 * send handler.
 */
using ZALNERO.Common.FirmwareUpdate.Common;
using ZALNERO.Common.FirmwareUpdate.Interfaces;
using ZALNERO.Common.FirmwareUpdate.Titan;
using ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan.Properties;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.UI;
using System;
using System.Windows.Forms;
using MessageBox = ZALNERO.Common.UI.MessageBox;

namespace ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan
{
    public partial class MainForm : GradientForm
    {
        /// <summary>
        /// Replaced on every selection change; null when nothing is selected, and in that case the
        /// selection handler turns the send button off.
        /// </summary>
        TitanHardware currentHardware;

        public MainForm()
        {
            InitializeComponent();
            // Runs device detection once at startup, so the list is filled before the form is
            // shown.
            buttonDetect_Click(null, null);
        }

        private void buttonDetect_Click(object sender, EventArgs e)
        {
            comboBoxHardware.Items.Clear();
            foreach (IHardware hardware in TitanHardware.FindDevices())
                comboBoxHardware.Items.Add(hardware);

            // Setting SelectedIndex fires the selection handler, so a single device is loaded at
            // once; with zero or several devices the user has to pick one.
            if (comboBoxHardware.Items.Count == 1)
                comboBoxHardware.SelectedIndex = 0;
        }

        private void comboBoxHardware_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentHardware = (TitanHardware)comboBoxHardware.SelectedItem;
            if (currentHardware == null || !currentHardware.Detected)
            {
                buttonSend.Enabled = false;
                labelFirmwareVersion.Text = "";
                return;
            }

            buttonSend.Enabled = true;
            // Loads the bundled images into the device's upgrade objects; false means no images
            // exist for its major hardware version, so sending stays off.
            if(!FirmwareUpgrader.CheckFirmwareVersion(currentHardware))
            {
                buttonSend.Enabled = false;
                labelFirmwareVersion.Text = "";
                return;
            }
            labelFirmwareVersion.Text = ZALNERO.Common.FirmwareUpdate.Common.VersionFormatter.GetVersion(currentHardware.HardwareFirmwareVersion, currentHardware.VersionFormat);
            labelFileFirmwareVersion.Text = ZALNERO.Common.FirmwareUpdate.Common.VersionFormatter.GetVersion(currentHardware.FileFirmwareVersion, currentHardware.VersionFormat);
            labelFileMcuVersion.Text = ZALNERO.Common.FirmwareUpdate.Common.VersionFormatter.GetVersion(currentHardware.McuUpgrade.FileFirmwareVersion, currentHardware.McuUpgrade.VersionFormat);
            // The DSP file version uses the format of the first DSP upgrader.
            labelFileDspVersion.Text = ZALNERO.Common.FirmwareUpdate.Common.VersionFormatter.GetVersion(currentHardware.FileDspVersion, currentHardware.DspUpgrade[0].VersionFormat);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // An equal or older bundled version asks for confirmation; any answer but OK aborts
            // before the splash appears.
            if (currentHardware.FileFirmwareVersion <= currentHardware.HardwareFirmwareVersion)
                if (MessageBox.Show(Resources.OlderFirmwareWarning, Resources.String_MessageCaption, MessageBoxButtons.OKCancel) != System.Windows.Forms.DialogResult.OK)
                    return;

            try
            {
                Splash.ShowSplash(Resources.UpgradingFirmware, null, SplashSize.Small);

                currentHardware.Send();

                Splash.CloseSplash();
                MessageBox.Show(Resources.FirmwareUpgradeSucceeded, Resources.String_MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (DeviceNotFoundException)
            {
                // Every path closes the splash before its message box; a DeviceNotFoundException
                // gets its own message and must stay ahead of the general catch.
                Splash.CloseSplash();
                MessageBox.Show(Resources.DeviceNoConnected, Resources.String_MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                Splash.CloseSplash();
                MessageBox.Show(Resources.FirmwareUpgradeFailedLong, Resources.String_MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            

        }
    }
}
