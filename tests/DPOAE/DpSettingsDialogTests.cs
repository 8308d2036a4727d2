using System.Windows.Forms;
using Xunit;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPSettingsUI;

namespace Tests.DPOAE
{
    /// <summary>
    /// The test settings dialog the protocol setup opens for a protocol's tests.
    /// </summary>
    [Collection("DPOAE")]
    public class DpSettingsDialogTests
    {
        [Fact]
        public void AnInputOutputTestOffersTheBasicAndTheAdvancedView()
        {
            // the protocol setup adds an I/O test as TestType.Distortion
            var test = new TestSettings(TestType.Distortion) { TestName = "DP I/O" };
            test.CommonSettings.Levels.Add(new Level { Value = 50 });
            var protocol = new ProtocolSettings { Name = "I/O", Tests = { test } };

            using (var dialog = new SettingsDialog(protocol, 0, false, true))
            {
                dialog.Show();
                Control basic = dialog.Controls.Find("radioButtonBasicView", true)[0];
                Control advanced = dialog.Controls.Find("radioButtonAdvancedView", true)[0];
                // the tab that holds the view choices
                var page = (TabPage)basic.Parent.Parent;
                ((TabControl)page.Parent).SelectedTab = page;
                Application.DoEvents();

                Assert.True(basic.Visible);
                Assert.True(advanced.Visible);
            }
        }
    }
}
