/*
 * A calibration page with a backup button, a restore button and a status label. Activate must run
 * before either button is used, because it fetches the data management that both handlers call,
 * and it clears the status. Restore also asks for confirmation, since it formats the card before
 * writing. Cancelling any dialog leaves the card and the status as they were.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.UI.CalibrationUi;
using Button = ZALNERO.Common.UI.Button;
using Label = ZALNERO.Common.UI.Label;
using MessageBox = ZALNERO.Common.UI.MessageBox;

namespace ZALNERO.Titan.CalibrationTitan.Miscellaneous
{
    /// <summary>
    /// Backs up the instrument's data card (protocols, clients, index) into a folder, and restores
    /// the card from such a folder.
    /// </summary>
    public class ProtocolBackup : CalibrationControl, ICalibrationControl
    {
        private readonly Button buttonBackup = new Button { Text = "Backup...", Width = 140, Height = 28 };
        private readonly Button buttonRestore = new Button { Text = "Restore...", Width = 140, Height = 28 };
        private readonly Label labelStatus = new Label { AutoSize = true };
        /// <summary>
        /// Null until Activate sets it.
        /// </summary>
        private IDataManagement dataManagement;

        /// <summary>
        /// Starts with an empty handler, so it never holds null.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged = () => { };

        public ProtocolBackup()
        {
            // A null caption places the button alone on its row.
            LayoutPage("Backup copies the instrument's protocols and data into a folder. Restore formats the instrument's data card and writes the folder's files back.",
                (null, buttonBackup),
                (null, buttonRestore),
                ("Status", labelStatus));
            buttonBackup.Click += buttonBackup_Click;
            buttonRestore.Click += buttonRestore_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            dataManagement = Activate<IDataManagement>(hardware);
            labelStatus.Text = string.Empty;
        }

        public override string ToString()
        {
            return "Protocol Backup";
        }

        private void buttonBackup_Click(object sender, EventArgs e)
        {
            string folder = ChooseFolder("The folder to back up into");
            if (folder == null)
                return;

            dataManagement.BackupData(folder);
            // The status changes only after BackupData returns, so a throwing call leaves the old
            // text.
            labelStatus.Text = "Backed up into " + folder;
        }

        private void buttonRestore_Click(object sender, EventArgs e)
        {
            string folder = ChooseFolder("The backup folder to restore");
            if (folder == null)
                return;

            // Anything but OK stops before RestoreData, so the card is not formatted.
            if (MessageBox.Show("The instrument's data card is formatted before the backup is written. Continue?", ToString(), MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;

            dataManagement.RestoreData(folder);
            labelStatus.Text = "Restored from " + folder;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, which both handlers take as a stop. The
        /// dialog is disposed on either path.
        /// </summary>
        private static string ChooseFolder(string description)
        {
            using (var dialog = new FolderBrowserDialog { Description = description })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
        }
    }
}
