using System.Windows.Forms;
using Xunit;
using ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan;
using static Tests.Suite.SuiteOnScreen;

namespace Tests.Firmware
{
    /// <summary>
    /// The firmware updater's window (012 MainForm) on a computer with no instrument on USB.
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

                Assert.Empty(Field<ComboBox>(window, "comboBoxHardware").Items);
                Assert.False(Field<Button>(window, "buttonSend").Enabled);
                Assert.Equal("", Field<Label>(window, "labelFirmwareVersion").Text);
            }
        }
    }
}
