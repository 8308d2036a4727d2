using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.SuiteCommon.SuiteUi.Properties;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Shows the radio link symbol while the instrument is connected over Bluetooth; the
    /// instrument interfaces report no link level, so a working link shows full strength.
    /// </summary>
    public class SignalStrength : UserControl
    {
        private IGeneralHardware hardware;

        public SignalStrength()
        {
            BackgroundImageLayout = ImageLayout.Zoom;
            Size = new Size(24, 24);
            Visible = false;
        }

        /// <summary>Follows the instrument's connection; null hides the symbol.</summary>
        public void SetHardware(IGeneralHardware newHardware)
        {
            if (hardware != null)
            {
                hardware.ConnectionLost -= HideIndicator;
            }

            hardware = newHardware;
            if (hardware != null)
            {
                hardware.ConnectionLost += HideIndicator;
            }

            UpdateIndicator();
        }

        /// <summary>Hides the symbol until the next SetHardware.</summary>
        public void HideIndicator()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(HideIndicator));
                return;
            }

            Visible = false;
        }

        private void UpdateIndicator()
        {
            bool overBluetooth = hardware != null && hardware.Connected && hardware.ConnectionType == ConnectionType.Bluetooth;
            BackgroundImage = overBluetooth ? Resources.BT_Type1_3 : null;
            Visible = overBluetooth;
        }
    }
}
