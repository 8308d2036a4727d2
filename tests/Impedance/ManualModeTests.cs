using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using Tests.Suite;
using Xunit;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ManualSettings;
using ZALNERO.Titan.Suite.Impedance.Settings;
using static Tests.Suite.SuiteOnScreen;

namespace Tests.Impedance
{
    /// <summary>
    /// Manual control on the impedance screen of the suite in simulation mode: the tester chooses
    /// manual on the selected tympanometry, its manual measurement starts once and the screen shows
    /// the test's manual panel; back on auto the measurement stops.
    /// </summary>
    public class ManualModeTests
    {
        [Fact]
        public void ManualOnATympanometryStartsOneManualMeasurementAndShowsItsManualPanelWhole()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ManualModeTests), nameof(ManualTympanometry));
            }
        }

        private static void ManualTympanometry()
        {
            var protocol = new ProtocolSettings { Name = "Manual tymp" };
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                Application.DoEvents();

                // each start of a measurement is counted before the screen hears of it; a second one
                // fails the test instead of letting the screen start it again without end
                int started = 0;
                FieldInfo onStart = typeof(TestObserver).GetField(nameof(TestObserver.OnStartTest), BindingFlags.Instance | BindingFlags.NonPublic);
                Action<int, int> count = (test, part) => Assert.True(++started == 1, "the manual measurement was started again");
                onStart.SetValue(TestObserver.Instance, Delegate.Combine(count, (Delegate)onStart.GetValue(TestObserver.Instance)));

                Field<RadioButton>(module, "radioManual").PerformClick();
                Application.DoEvents();

                Assert.Equal(1, started);
                Assert.Equal(TitanTestState.ManualControl, LogicManager.Instance().TestState);
                Assert.True(LogicManager.Instance().IsRunnig(0), "the manual measurement does not run");
                var panel = Assert.IsType<ManualTympSettings>(Field<TableLayoutPanel>(module, "manualTableLayoutPanel").GetControlFromPosition(0, 2));
                Assert.True(panel.Visible && panel.Height > 0, "the manual panel is not shown");
                Control[] buttons = panel.Controls.Cast<Control>().ToArray();
                Assert.Equal(3, buttons.Length);
                foreach (Control button in buttons)
                {
                    Assert.True(panel.ClientRectangle.Contains(button.Bounds), button.Name + " " + button.Bounds + " is not inside the panel's " + panel.ClientRectangle);
                    Assert.DoesNotContain(buttons, other => other != button && other.Bounds.IntersectsWith(button.Bounds));
                }

                Field<RadioButton>(module, "radioAuto").PerformClick();
                Application.DoEvents();
                Assert.NotEqual(TitanTestState.ManualControl, LogicManager.Instance().TestState);
                Assert.False(LogicManager.Instance().IsRunnig(0), "the manual measurement still runs on auto");
            }
        }
    }
}
