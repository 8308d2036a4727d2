/*
 * Copies the instrument's whole calibration data to and from files the user picks. Activate
 * fetches the ICalibrationData interface that both buttons use and clears the status. The read
 * button saves the data to a chosen file, and the write button sends a chosen file to the
 * instrument. Only a successful write raises ValuesChanged.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// The instrument's calibration data (main board, shoulder box, probe and transducers): read
    /// from the instrument into a file, or written from a file to the instrument.
    /// </summary>
    public class CalibrationData : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Each description is paired with its pattern, so the dialogs offer *.cal files first and
        /// all files second.
        /// </summary>
        private const string Filter = "Calibration files (*.cal)|*.cal|All files (*.*)|*.*";

        private readonly Button buttonRead = new Button { Text = "Read to file...", Width = 160, Height = 28 };
        private readonly Button buttonWrite = new Button { Text = "Write from file...", Width = 160, Height = 28 };
        private readonly Label labelStatus = new Label { AutoSize = true };
        private ICalibrationData calibrationData;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public CalibrationData()
        {
            LayoutPage("Read the instrument's calibration data into a file, or write a file's calibration data to the instrument.",
                (null, buttonRead),
                (null, buttonWrite),
                ("Status", labelStatus));
            buttonRead.Click += buttonRead_Click;
            buttonWrite.Click += buttonWrite_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            calibrationData = Activate<ICalibrationData>(hardware);
            labelStatus.Text = string.Empty;
        }

        public override string ToString()
        {
            return "Calibration Data";
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = Filter, DefaultExt = "cal", OverwritePrompt = true })
            {
                // Cancelling the dialog leaves both the file and the status untouched.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                calibrationData.GetAllCalibrationData(dialog.FileName);
                labelStatus.Text = "Read to " + dialog.FileName;
            }
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = Filter, DefaultExt = "cal", CheckFileExists = true })
            {
                // Cancelling does nothing; CheckFileExists makes the dialog accept only an
                // existing file.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                // An IOException, InvalidDataException or FormatException is shown as an invalid
                // file format and returns before the status and ValuesChanged; other exceptions
                // are not caught here.
                try
                {
                    calibrationData.SetAllCalibrationData(dialog.FileName);
                }
                catch (Exception exception) when (exception is IOException || exception is InvalidDataException || exception is FormatException)
                {
                    MessageBox.Show(Properties.Resources.InvalidFileFormat, Properties.Resources.InvalidFileFormatHeader);
                    return;
                }

                labelStatus.Text = "Written from " + dialog.FileName;
                // Reached only after a write that threw nothing.
                ValuesChanged();
            }
        }
    }
}
