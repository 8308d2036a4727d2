/*
 * Gives a page with one button that asks the instrument, through its ISaveDisplay feature, to save
 * a picture of its display. The status label then shows the PC's local time of the request.
 * Activate must run first so the click handler has the feature to call.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// Saves a picture of the instrument's display on the instrument.
    /// </summary>
    public class ScreenCapture : CalibrationControl, ICalibrationControl
    {
        private readonly Button buttonCapture = new Button { Text = "Capture display", Width = 160, Height = 28 };
        private readonly Label labelStatus = new Label { AutoSize = true };
        private ISaveDisplay saveDisplay;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public ScreenCapture()
        {
            LayoutPage("Saves what the instrument's display shows as a picture on the instrument.",
                (null, buttonCapture),
                ("Status", labelStatus));
            buttonCapture.Click += buttonCapture_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            // Takes the feature through the base Activate, which throws NotSupportedException when
            // the instrument offers neither a measurement nor an interface of this type.
            saveDisplay = Activate<ISaveDisplay>(hardware);
            labelStatus.Text = string.Empty;
        }

        public override string ToString()
        {
            return "Screen Capture";
        }

        private void buttonCapture_Click(object sender, EventArgs e)
        {
            saveDisplay.Save();
            // The time comes from the PC's clock after Save returns, not from the instrument.
            labelStatus.Text = "Saved at " + DateTime.Now.ToLongTimeString();
        }
    }
}
