/*
 * Builds a one-test protocol in code, opens the settings dialog on it, shows it and pumps the
 * message loop, then finds controls by name to check what a user would see. The tests cover the
 * view choices an I/O test offers, how its level list reads and draws, and that changing another
 * setting of a looped test leaves its maximum test time alone.
 */
using System.Drawing;
using System.Linq;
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
                // Before Show, the form has no handles and WinForms reports every child as not
                // visible.
                dialog.Show();
                // Find searches all nested children, and indexing [0] throws if the name is
                // missing, so a renamed control fails the test.
                Control basic = dialog.Controls.Find("radioButtonBasicView", true)[0];
                Control advanced = dialog.Controls.Find("radioButtonAdvancedView", true)[0];
                // the tab that holds the view choices
                var page = (TabPage)basic.Parent.Parent;
                ((TabControl)page.Parent).SelectedTab = page;
                // Lets the tab change and layout messages run before Visible is read.
                Application.DoEvents();

                Assert.True(basic.Visible);
                Assert.True(advanced.Visible);
            }
        }

        [Fact]
        public void AnInputOutputTestListsItsLevels()
        {
            // the factory DP I/O's levels
            var test = new TestSettings(TestType.Distortion) { TestName = "DP I/O" };
            foreach (int value in new[] { 35, 40, 45, 50, 55, 60, 65 })
            {
                test.CommonSettings.Levels.Add(new Level { Value = value });
            }

            var protocol = new ProtocolSettings { Name = "I/O", Tests = { test } };

            using (var dialog = new SettingsDialog(protocol, 0, false, true))
            {
                dialog.Show();
                Application.DoEvents();
                var list = (ListBox)dialog.Controls.Find("listBoxLevels", true)[0];
                // GetItemText applies the list's formatting, so each level, 35 to 65, must read as
                // "<value> dB SPL" in the order it was added.
                Assert.Equal(new[] { "35 dB SPL", "40 dB SPL", "45 dB SPL", "50 dB SPL", "55 dB SPL", "60 dB SPL", "65 dB SPL" },
                    list.Items.Cast<object>().Select(list.GetItemText));

                // the list is owner-drawn: each level's row shows its text, not the bare background
                using (var bitmap = new Bitmap(list.Width, list.Height))
                {
                    list.DrawToBitmap(bitmap, new Rectangle(Point.Empty, list.Size));
                    for (int index = 0; index < list.Items.Count; index++)
                    {
                        Rectangle row = list.GetItemRectangle(index);
                        int y = row.Top + row.Height / 2;
                        // The pixel at the row's right edge is taken as the background, which
                        // expects the text not to reach the row's end.
                        Color background = bitmap.GetPixel(row.Right - 1, y);
                        // At least one pixel in the left half of the row's middle line must differ
                        // from that background, which holds only if something was drawn there.
                        Assert.Contains(Enumerable.Range(row.Left, row.Width / 2), x => bitmap.GetPixel(x, y) != background);
                    }
                }
            }
        }

        [Fact]
        public void ALoopedTestKeepsItsMaximumTimeOfMinutesWhenAnotherSettingIsChanged()
        {
            var test = new TestSettings(TestType.DPGram) { TestName = "DP-gram" };
            test.CommonSettings.Frequencies.Add(new Frequency { Value = 2000 });
            test.CommonSettings.RunInLoops = true;
            test.CommonSettings.MaxTestTime = 300;
            var protocol = new ProtocolSettings { Name = "Looped", Tests = { test } };

            using (var dialog = new SettingsDialog(protocol, 0, false, true))
            {
                dialog.Show();
                Application.DoEvents();
                var probeCheck = (CheckBox)dialog.Controls.Find("checkBoxProbeCheck", true)[0];
                // The box is flipped whatever its start state, so its change handling runs, and it
                // must not rewrite the 300 set above.
                probeCheck.Checked = !probeCheck.Checked;

                Assert.Equal(300, test.CommonSettings.MaxTestTime);
            }
        }
    }
}
