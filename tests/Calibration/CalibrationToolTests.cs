using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Titan.CalibrationTitan;
using static Tests.Suite.SuiteOnScreen;

namespace Tests.Calibration
{
    /// <summary>
    /// The calibration tool (its MainForm) as its start makes it, on the simulated instrument chosen
    /// on its Main page; in a domain of its own (the tool sets the instrument's data path for the
    /// process) on the suite's settings folder, which is left as found.
    /// </summary>
    public class CalibrationToolTests
    {
        [Fact]
        public void OnTheSimulatedInstrumentTheToolConnectsAndShowsAChannelsOutputCalibration()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(CalibrationToolTests), nameof(ConnectAndRead));
            }
        }

        private static void ConnectAndRead()
        {
            MainForm.ServiceMode = false;
            using (var window = new MainForm())
            {
                window.Show();
                Application.DoEvents();
                // no instrument on USB: the tool opens disconnected on its Main page
                Assert.EndsWith(" - Disconnected", window.Text);
                var main = Field<MainControl>(window, "mainControl");
                Field<RadioButton>(main, "radioButtonSimulatedHardware").Checked = true;
                Field<Button>(main, "buttonConnect").PerformClick();
                Assert.EndsWith(" - Connected", window.Text);

                RadioButton output = All(window).OfType<RadioButton>().Single(button => button.Text == "Output Calibration");
                output.Checked = true;
                Application.DoEvents();

                // the first channel's offset and gain as the instrument's driver reads them from the simulation's answer
                var page = (Control)output.Tag;
                Assert.True(page.Enabled);
                List<string> shown = All(page).Select(control => control.Text).ToList();
                Assert.Contains("TP4/MP2.", shown);
                Assert.Contains("3700", shown);
                Assert.Contains("-2.00", shown);
                window.Close();
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child))
                {
                    yield return inner;
                }
            }
        }
    }
}
