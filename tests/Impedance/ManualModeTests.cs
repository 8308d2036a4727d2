/*
 * Exercises the impedance module's manual controls on the suite's screen. Each fact runs its body
 * in a domain of its own while a SettingsFolder is held. Most bodies show the module through
 * SuiteOnScreen, register a protocol with ProtocolSettingsHolder and load it through LogicManager.
 * They call Application.DoEvents after clicks so the screen handles them before the asserts read
 * state. Non-public controls, fields and handlers are reached by name through Field and
 * reflection, so renaming them in the module breaks these tests at run time only. The last body
 * runs through IMPMainUITests.OnScreen and does its manual work in the idle callback.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ImpTestUI;
using ImpTestUI.ReflexMatrixControl;
using SELDAVEX.Common.DatabaseInterface;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ManualSettings;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;
using ZALNERO.Titan.Suite.Impedance.Settings;
using static Tests.Suite.SuiteOnScreen;
using Button = System.Windows.Forms.Button;
using RadioButton = System.Windows.Forms.RadioButton;
using TableLayoutPanel = System.Windows.Forms.TableLayoutPanel;

namespace Tests.Impedance
{
    /// <summary>
    /// Manual control on the impedance screen of the suite in simulation mode: the tester chooses
    /// manual on the selected tympanometry, its manual measurement starts once and the screen shows
    /// the test's manual panel; back on auto the measurement stops. Between recordings the live
    /// pressure shows, a reflex stimulus is presented once, and the protocol runs again on auto.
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
                // The protocol is registered in the holder before it is loaded by its name.
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                // Pumps the message loop so the screen handles what the load queued before manual
                // is chosen.
                Application.DoEvents();

                // each start of a measurement is counted before the screen hears of it; a second one
                // fails the test instead of letting the screen start it again without end
                int started = 0;
                // OnStartTest is read and replaced as a non-public instance field of the observer.
                FieldInfo onStart = typeof(TestObserver).GetField(nameof(TestObserver.OnStartTest), BindingFlags.Instance | BindingFlags.NonPublic);
                Action<int, int> count = (test, part) => Assert.True(++started == 1, "the manual measurement was started again");
                // Delegate.Combine with a null current value yields count alone, so this also
                // works when nothing was subscribed.
                onStart.SetValue(TestObserver.Instance, Delegate.Combine(count, (Delegate)onStart.GetValue(TestObserver.Instance)));

                Field<RadioButton>(module, "radioManual").PerformClick();
                Application.DoEvents();

                // Exactly one start must follow the single click on manual.
                Assert.Equal(1, started);
                Assert.Equal(TitanTestState.ManualControl, LogicManager.Instance().TestState);
                Assert.True(LogicManager.Instance().IsRunnig(0), "the manual measurement does not run");
                // The manual panel sits at column 0, row 2 of the layout, and must be the
                // tympanometry one.
                var panel = Assert.IsType<ManualTympSettings>(Field<TableLayoutPanel>(module, "manualTableLayoutPanel").GetControlFromPosition(0, 2));
                Assert.True(panel.Visible && panel.Height > 0, "the manual panel is not shown");
                Control[] buttons = panel.Controls.Cast<Control>().ToArray();
                // All three buttons must lie inside the panel's client area and overlap none of
                // the others. This is the panel being shown whole.
                Assert.Equal(3, buttons.Length);
                foreach (Control button in buttons)
                {
                    Assert.True(panel.ClientRectangle.Contains(button.Bounds), button.Name + " " + button.Bounds + " is not inside the panel's " + panel.ClientRectangle);
                    Assert.DoesNotContain(buttons, other => other != button && other.Bounds.IntersectsWith(button.Bounds));
                }

                Field<RadioButton>(module, "radioAuto").PerformClick();
                Application.DoEvents();
                // Back on auto, both the manual state and the running measurement must end.
                Assert.NotEqual(TitanTestState.ManualControl, LogicManager.Instance().TestState);
                Assert.False(LogicManager.Instance().IsRunnig(0), "the manual measurement still runs on auto");
            }
        }

        [Fact]
        public void BetweenRecordingsTheManualTympanometryShowsTheLivePressureAndARecordingStartsWhereTheTesterMovedIt()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ManualModeTests), nameof(RecordingFromAPressure));
            }
        }

        private static void RecordingFromAPressure()
        {
            var protocol = new ProtocolSettings { Name = "Manual recording" };
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                Application.DoEvents();
                Field<RadioButton>(module, "radioManual").PerformClick();
                Application.DoEvents();

                // the tester moves the pressure (as the chart's marker does) and the line shows where it is
                TestManager.Instance().SetManualTestInfo(0, new ManualTympTestInfo { desiredPressure = 100 });
                TestData data = TestDataManager.Instance().GetTestData(0);
                // Until gets a limit of 20. The ?. yields null while no line exists, which never
                // equals 100, so polling continues.
                Assert.True(Until(() => data.GetLastDataLine()?.ResultData.GetMeasuredPressure() == 100, 20), "no live pressure between recordings");
                // The line shows the live pressure but holds no recorded points yet.
                Assert.Equal(0, data.GetLastDataLine().ResultData.GetCount());

                var panel = (ManualTympSettings)Field<TableLayoutPanel>(module, "manualTableLayoutPanel").GetControlFromPosition(0, 2);
                Field<Button>(panel, "recordButton").PerformClick();
                // After record, the desired pressure is still the 100 set before, so the recording
                // starts there.
                Assert.Equal(100, ((TympanometryTest)TestManager.Instance().GetTest(0)).DesiredManualPressure);
                // Stop ends the recording before the suite is disposed.
                Field<Button>(panel, "stopButton").PerformClick();
            }
        }

        [Fact]
        public void DraggingTheManualTympanometrysMarkerInManyStepsSendsItsLastPressureFromOneSender()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ManualModeTests), nameof(DragTheMarker));
            }
        }

        private static void DragTheMarker()
        {
            var protocol = new ProtocolSettings { Name = "Manual drag" };
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                Application.DoEvents();
                Field<RadioButton>(module, "radioManual").PerformClick();
                Application.DoEvents();

                // the mouse enters the manual tympanogram and drags its marker from 0 to -200 daPa in steps of 10
                var tymp = ViewLayoutTests.Descendants(module).OfType<GenerelTympControl>().Single(view => Field<bool>(view, "isManualMode"));
                // Raises mouse-enter on the chart by reflection, since OnMouseEnter is protected.
                typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Control>(tymp, "chart1"), new object[] { EventArgs.Empty });
                var marker = Field<PointMarker>(tymp, "bottomMarker");
                // Twenty marker positions, from -10 down to -200.
                for (int pressure = -10; pressure >= -200; pressure -= 10)
                {
                    marker.Position = new XYPoint(pressure, 0);
                }

                var test = (TympanometryTest)TestManager.Instance().GetTest(0);
                // Only the last position has to arrive.
                Assert.True(Until(() => test.DesiredManualPressure == -200, 20), "the dragged pressure is not sent");
                var sender = Field<System.ComponentModel.BackgroundWorker>(tymp, "backgroundWorkerManualtympSendPressure");
                // The event's backing delegate must hold a single handler, so the repeated moves
                // did not subscribe the worker more than once.
                Assert.Single(Field<Delegate>(sender, "DoWork").GetInvocationList());
            }
        }

        [Fact]
        public void TheLevelWarningOfAManualReflexDecayEndsItsStepAndLeavesTheScreenFreeToLeave()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ManualModeTests), nameof(ManualDecayWarning));
            }
        }

        private static void ManualDecayWarning()
        {
            var protocol = new ProtocolSettings { Name = "Manual decay" };
            protocol.AddTest(TestType.ReflexDecay).AutoRun = true;
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                Application.DoEvents();

                // a manual decay run (its sub index -1) warns of a level at or above the warning level
                module.ShowWarning(-1, "", 105);
                // The warning must leave canBeDeactivated true.
                Assert.True(Field<bool>(module, "canBeDeactivated"), "the screen can no longer be left");
            }
        }

        [Fact]
        public void AManualReflexStimulusIsMeasuredOnceAndBackOnAutoStartRunsTheProtocolsTympanometry()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ManualModeTests), nameof(ManualReflexThenAuto));
            }
        }

        private static void ManualReflexThenAuto()
        {
            var protocol = new ProtocolSettings { Name = "Manual reflex" };
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            protocol.AddTest(TestType.ReflexFixedIntensity).AutoRun = true;
            // The completion callback runs after the idle callback's switch back to auto and
            // checks that the tympanometry then ran.
            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                var tymp = TestDataManager.Instance().GetTestData(0).GetTestDataLine(EarSide.Right);
                Assert.True(tymp != null && tymp.ResultData.GetCount() > 20, "the protocol's tympanometry did not run");
            }, idle: module =>
            {
                Field<RadioButton>(module, "radioManual").PerformClick();
                // The button whose Tag is "1" is the reflex test, the second one added.
                Field<Control>(module, "scrollPanelTests").Controls.OfType<TestButton>().Single(button => (string)button.Tag == "1").PerformClick();
                Application.DoEvents();
                // The reflex view is found among the grandchildren of mainPanel, and exactly one
                // must exist.
                var view = Field<Control>(module, "mainPanel").Controls.Cast<Control>().SelectMany(panel => panel.Controls.Cast<Control>()).OfType<ReflexMatrixControlFinal>().Single();
                Field<Button>(view, "SpeakersButton").PerformClick();

                // a click on the 90 dB cell presents the stimulus once; its curve stays in the cell
                var matrix = Field<ReflexMatrixControl>(view, "reflexMatrixControl1");
                object graphs = Field<object>(matrix, "graphMatrix");
                // The graph matrix is only reached as an object, so GetGraphControl is invoked by
                // reflection for row 0, column 2.
                var cell = (Control)graphs.GetType().GetMethod("GetGraphControl").Invoke(graphs, new object[] { 0, 2 });
                // The private click handler is invoked with the cell as sender and null event
                // arguments.
                typeof(ReflexMatrixControl).GetMethod("ReflexMatrixControl_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(matrix, new object[] { cell, null });
                Test reflex = TestManager.Instance().GetTest(1);
                // The first Until uses its default limit. The stimulus must start and then stop
                // within 20.
                Assert.True(Until(() => reflex.IsRunning()) && Until(() => !reflex.IsRunning(), 20), "the stimulus is presented without end");
                // It must not start again within 3.
                Assert.False(Until(() => reflex.IsRunning(), 3), "the stimulus is presented again");
                // The curve is read from the right ear's matrix, the ear the protocol runs on.
                TestData result = ((ReflexTestData)TestDataManager.Instance().GetTestData(1)).ReflexMatrixDataRight.GetTestData(0, 2);
                Assert.True(result.GetLastDataLine().ResultData.GetCount() > 100, "the cell keeps no curve");

                // Back on auto, the completion callback's protocol run follows.
                Field<RadioButton>(module, "radioAuto").PerformClick();
                Application.DoEvents();
            });
        }
    }
}
