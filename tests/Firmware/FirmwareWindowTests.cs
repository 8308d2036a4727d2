/*
 * Opens the updater's MainForm with no instrument on USB and checks its controls. A second test
 * puts a FakeInstrument in the hardware list to see whether the splash or the error comes first
 * when a send fails.
 */
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.FirmwareUpdate.Titan;
using ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan;
using static Tests.Suite.SuiteOnScreen;

namespace Tests.Firmware
{
    /// <summary>
    /// The firmware updater's window (its MainForm) on a computer with no instrument on USB.
    /// </summary>
    public class FirmwareWindowTests
    {
        [Fact]
        public void WithNoInstrumentAttachedTheWindowListsNoneAndHasNothingToSend()
        {
            using (var window = new MainForm())
            {
                window.Show();
                Application.DoEvents();

                // With nothing found to list, the send button stays off and the version label
                // empty.
                Assert.Empty(Field<ComboBox>(window, "comboBoxHardware").Items);
                Assert.False(Field<Button>(window, "buttonSend").Enabled);
                Assert.Equal("", Field<Label>(window, "labelFirmwareVersion").Text);
            }
        }

        [Fact]
        public void WhenTheInstrumentIsGoneDuringTheUpgradeTheUpgradingSplashClosesBeforeTheError()
        {
            var instrument = new FakeInstrument(7, 1, 6, 3, 10, 12);
            using (var window = new MainForm())
            {
                window.Show();
                var hardware = Field<ComboBox>(window, "comboBoxHardware");
                hardware.Items.Add(new TitanHardware(instrument, 7));
                hardware.SelectedIndex = 0;
                instrument.Present = false;
                // Starts true so the assert below fails if the error dialog never appeared.
                bool splashWithError = true;

                ModalDialog.Answer(Field<Button>(window, "buttonSend").PerformClick, error =>
                {
                    // Records whether the upgrading splash is still up when the error shows.
                    splashWithError = ZALNERO.Common.UI.Splash.Active;
                    error.AcceptButton.PerformClick();
                });

                Assert.False(splashWithError);
                Assert.False(ZALNERO.Common.UI.Splash.Active);
            }
        }
    }
}
