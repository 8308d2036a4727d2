using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.Impedance
{
    /// <summary>
    /// The settings pages of the wideband tympanometry and absorbance tests, as the impedance
    /// protocol setup's settings button opens them on the suite in simulation mode.
    /// </summary>
    public class WideBandSettingsPagesTests
    {
        [Fact]
        public void TheWidebandPagesShowTheirControlsApartInsideTheirAreaAndKeepAnOptionChangedAfterOk()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(WideBandSettingsPagesTests), nameof(ChangeAndReopen));
            }
        }

        private static void ChangeAndReopen()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                var protocol = new ProtocolSettings { Name = "Holm Wideband Check" };
                // named as the protocol setup names a test it adds
                protocol.AddTest(TestType.WideBandTympanometry).TestName = "Wideband tympanometry";
                protocol.AddTest(TestType.WideBandAbsorbance).TestName = "Wideband absorbance";
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                bool multiColor = false, atPeak = false;

                // each page (each tab of it) looked at, the 3D graph's colours and the absorbance's run at peak pressure turned; OK, Apply, OK
                Settings(module, settings =>
                {
                    Control multiColorBox = Page(settings, 0, "checkBoxMultiColor"), atPeakBox = Page(settings, 1, "checkBoxRunTestAtPeakPressure");
                    multiColor = !((CheckBox)multiColorBox).Checked;
                    atPeak = !((CheckBox)atPeakBox).Checked;
                    Click(multiColorBox);
                    Click(atPeakBox);
                    Field<Button>(settings, "buttonOK").PerformClick();
                }, true);

                Settings(module, settings =>
                {
                    Assert.Equal(multiColor, ((CheckBox)Page(settings, 0, "checkBoxMultiColor")).Checked);
                    Assert.Equal(atPeak, ((CheckBox)Page(settings, 1, "checkBoxRunTestAtPeakPressure")).Checked);
                    Field<Button>(settings, "buttonCancel").PerformClick();
                }, false);
            }
        }

        /// <summary>Opens the protocol setup from the module's menu and its settings dialog; OK/Apply/OK or Cancel after it.</summary>
        private static void Settings(IMPMainUI module, System.Action<SettingsDialog> answer, bool ok)
        {
            ModalDialog.Answer(() => Field<ToolStripMenuItem>(module, "testSetupToolStripMenuItem").PerformClick(), dialog =>
            {
                if (dialog is ProtocolSetupDialog setup)
                {
                    Field<ListView>(setup, "selectedListView").Items[0].Selected = true;
                    Field<Button>(setup, "settingsButton").PerformClick();
                    Field<Button>(setup, ok ? "buttonApply" : "buttonCancel").PerformClick();
                    if (ok)
                    {
                        Field<Button>(setup, "buttonOk").PerformClick();
                    }
                }
                else if (dialog is SettingsDialog settings)
                {
                    answer(settings);
                }
                else
                {
                    dialog.AcceptButton.PerformClick();
                }
            });
        }

        /// <summary>Shows the test's page, looks at each tab of it, and gives its control of that name.</summary>
        private static Control Page(SettingsDialog settings, int test, string name)
        {
            // as a click on its row: the row alone selected
            ListView tests = Field<ListView>(settings, "testListView");
            tests.SelectedItems.Clear();
            tests.Items[test].Selected = true;
            Control page = settings.ControlList[test];
            Control area = Field<Control>(settings, "panel1");
            Assert.True(Until(() => page.Parent == area, 5), "the page was not shown");
            Assert.True(area.ClientRectangle.Contains(page.Bounds), page.Name + " " + page.Bounds + " is not inside " + area.ClientRectangle);
            Look(page);
            return Inner(page).Single(control => control.Name == name);
        }

        /// <summary>Looks at the controls, and at each tab of the tab controls among them.</summary>
        private static void Look(Control parent)
        {
            Apart(parent);
            foreach (TabControl tabs in Tabs(parent).ToList())
            {
                foreach (TabPage tab in tabs.TabPages)
                {
                    tabs.SelectedTab = tab;
                    Application.DoEvents();
                    Look(tab);
                }
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Tabs(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(control => control is TabControl ? new[] { control } : Tabs(control));
        }

        private static System.Collections.Generic.IEnumerable<Control> Inner(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(control => new[] { control }.Concat(Inner(control)));
        }

        /// <summary>Each shown control lies inside its parent's client area and over no other (and so on inside the containers the pages' resources lay out; the tymp selection controls place theirs in their own code).</summary>
        private static void Apart(Control parent)
        {
            Control[] shown = parent.Controls.Cast<Control>().Where(control => control.Visible).ToArray();
            foreach (Control control in shown)
            {
                Assert.True(parent.ClientRectangle.Contains(control.Bounds), parent.Name + ": " + control.Name + " " + control.Bounds + " is not inside " + parent.ClientRectangle);
                Control over = shown.FirstOrDefault(other => other != control && other.Bounds.IntersectsWith(control.Bounds));
                Assert.True(over == null, parent.Name + ": " + control.Name + " " + control.Bounds + " lies over " + over?.Name + " " + over?.Bounds);
                if (control is GroupBox || control is TableLayoutPanel || control is NormativeBoxControl)
                {
                    Apart(control);
                }
            }
        }
    }
}
