/*
 * Opens the impedance module on screen with protocols built in code and checks its test views. The
 * checks cover where controls sit, which graph or tab is shown, which reflex cells are enabled,
 * the colour of the right ear's values and which data set is chosen. Each fact runs its private
 * static method by name through ProgramDomain.Run while a SettingsFolder is in use. That method
 * adds its protocol to ProtocolSettingsHolder before loading it by name through LogicManager.
 * Views are reached through Shown, which has the module show a test by its index in the protocol
 * and then searches mainPanel's descendants; controls inside them are read from their private
 * fields by name with Field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using Colors = ZALNERO.Common.UI.Colors;
using EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide;
using ReflexDecayControl = ImpTestUI.ReflexDecayControl;
using TympControl = ImpTestUI.TympControl;
using WideBandGenerelTympControl = ImpTestUI.WideBandGenerelTympControl;
using WideBandTympanometryControl = ImpTestUI.WBT.WideBandTympanometryControl;

namespace Tests.Impedance
{
    /// <summary>
    /// The impedance screen's views of a protocol's tests, as the screen shows them: each view's
    /// controls in its area, apart and whole.
    /// </summary>
    public class ViewLayoutTests
    {
        [Fact]
        public void TheWidebandViewOpensOnItsDefaultViewItsGraphsFillTheirPlacesAndTheDecayHeadingIsWholeBesideItsEarAboveTheGraphs()
        {
            // The SettingsFolder stays in use for the whole run and is disposed after it returns.
            using (new SettingsFolder())
            {
                // The body is named with nameof, so renaming ShowTheViews keeps this call valid.
                ProgramDomain.Run(typeof(ViewLayoutTests), nameof(ShowTheViews));
            }
        }

        private static void ShowTheViews()
        {
            using (var suite = new SuiteOnScreen())
            {
                // The protocol must be in AllProtocols before LoadSelectedProtocol, which is given
                // only its name.
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                var protocol = new ProtocolSettings { Name = "Holm View Layout" };
                // Tests take their indices in the order they are added: the wideband test is 0 and
                // the decay test is 1, the numbers passed to Shown.
                protocol.AddTest(TestType.WideBandTympanometry);
                protocol.AddTest(TestType.Decay);
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);

                // the wideband test's view opens on its settings' default view, the tympanograms: three side by side
                var wideband = Shown<WideBandTympanometryControl>(module, 0);
                // The selected tab is compared by its Name, so renaming the tab page breaks this
                // check.
                Assert.Equal("tabPageTympanograms", Field<TabControl>(wideband, "tabControl1").SelectedTab.Name);
                Control triple = Field<Control>(wideband, "tripleTympControl");
                foreach (Control tymp in new[] { "tympControl1", "tympControl2", "tympControl3" }.Select(name => Field<Control>(triple, name)))
                {
                    Control panel = Field<Control>(tymp, "tympControlPanel");
                    // The layout panel must fill the tympanogram view's client size exactly, and
                    // the graph panel must be taller than nine tenths of the view. With integer
                    // division, a 300-pixel view needs a panel of at least 271.
                    Assert.Equal(tymp.ClientSize, Field<Control>(tymp, "tableLayoutPanel1").Size);
                    Assert.True(panel.Height > tymp.Height * 9 / 10, $"{tymp.Name}: the tympanogram is {panel.Height} of its view's {tymp.Height}");
                    // Both pairs are fields of tymp but are checked against the panel's client
                    // area, so their bounds are taken as relative to the panel.
                    InsideAndApart(tymp, panel, "iconButtonUp", "iconButtonDown");
                    InsideAndApart(tymp, panel, "panelEarSymbol", "labelTympText");
                }

                // its absorbance tab: the one graph its settings show (the absorbance at peak pressure) across the view
                Field<TabControl>(wideband, "tabControl1").SelectedTab = Field<TabPage>(wideband, "tabPageAbsorbances");
                // Events are pumped so that the tab change is laid out before the graphs'
                // visibility is read.
                Application.DoEvents();
                Control absorbance = Field<Control>(wideband, "absorbanceControl");
                Control[] shown = absorbance.Controls.Cast<Control>().Where(graph => graph.Visible).ToArray();
                // Exactly one graph may be visible, and it must be as wide as the absorbance
                // control; the message lists every visible graph with its bounds.
                Assert.True(shown.Length == 1 && shown[0].Width == absorbance.Width, string.Join(", ", shown.Select(graph => graph.Name + " " + graph.Bounds)) + " in " + absorbance.ClientRectangle);

                // the decay test's view: its heading in full beside the ear, above the graphs' panel
                var decay = Shown<ReflexDecayControl>(module, 1);
                Control headline = Field<Control>(decay, "hlControl");
                Label heading = Field<Label>(headline, "headingLabel");
                // A heading narrower than its preferred width would cut off its text.
                Assert.True(heading.Width >= heading.PreferredWidth, $"the heading is {heading.Width} wide for a text of {heading.PreferredWidth}");
                InsideAndApart(headline, headline, "earSidePictureBox", "headingLabel");
                // The heading's bounds are relative to hlControl, so they are shifted by
                // hlControl's Left and Top into the coordinates of hlControl's parent, the
                // coordinates in which panel1's bounds are compared.
                Rectangle graphs = Field<Control>(decay, "panel1").Bounds, title = new Rectangle(headline.Left + heading.Left, headline.Top + heading.Top, heading.Width, heading.Height);
                Assert.False(graphs.IntersectsWith(title), $"the graphs' panel {graphs} over the heading {title}");
            }
        }

        [Fact]
        public void WithItsFirstTympanogramHiddenTheWidebandViewShowsTheOtherTwoSideBySide()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ViewLayoutTests), nameof(TwoTympanograms));
            }
        }

        private static void TwoTympanograms()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                var protocol = new ProtocolSettings { Name = "Holm Two Tymps" };
                ((ZALNERO.Titan.Suite.Impedance.Settings.WBT.WideBandTympanometrySettings)protocol.AddTest(TestType.WideBandTympanometry)).ShowFirstTymp1 = false;
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);

                Control triple = Field<Control>(Shown<WideBandTympanometryControl>(module, 0), "tripleTympControl");
                InsideAndApart(triple, triple, "tympControl2", "tympControl3");
            }
        }

        [Fact]
        public void TheCombinedViewOpensOnATympanometryTestAndItsWidebandViewsTabsCanBeChosen()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ViewLayoutTests), nameof(CombinedView));
            }
        }

        private static void CombinedView()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                // RunTestInCombinedView has the protocol use the CombinedView built below.
                var protocol = new ProtocolSettings { Name = "Holm Combined View", RunTestInCombinedView = true };
                protocol.AddTest(TestType.Tympanometry);
                protocol.AddTest(TestType.WideBandTympanometry);
                var tymp = new TympControl(TestType.Tympanometry, EarSide.Left);
                // AssociateWithTest takes the test's index in the protocol, 0 for tympanometry and
                // 1 for wideband; the two views go in columns 0 and 1 of the combined view's
                // panel.
                tymp.AssociateWithTest(0);
                var wideband = new WideBandTympanometryControl();
                wideband.AssociateWithTest(1);
                protocol.CombinedView = new TestView { IsCombined = true };
                protocol.CombinedView.Panel.Controls.Add(tymp, 0, 0);
                protocol.CombinedView.Panel.Controls.Add(wideband, 1, 0);
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);

                // the combined view, its wideband view among the others, shown for the tympanometry test
                Assert.Same(wideband, Shown<WideBandTympanometryControl>(module, 0));

                // the user chooses the wideband view's absorbance tab before the wideband test was shown
                var tabs = Field<TabControl>(wideband, "tabControl1");
                // The tab is set before the wideband test has been shown, and after events are
                // pumped the selection must still be the absorbance page.
                tabs.SelectedTab = Field<TabPage>(wideband, "tabPageAbsorbances");
                Application.DoEvents();
                Assert.Equal("tabPageAbsorbances", tabs.SelectedTab.Name);
            }
        }

        [Fact]
        public void TheReflexMatrixDimsTheIpsiCellsAboveTheIpsiMaximumAlsoInRowsBeyondTheNumberOfLevels()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ViewLayoutTests), nameof(DimmedIpsiCells));
            }
        }

        private static void DimmedIpsiCells()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                var protocol = new ProtocolSettings { Name = "Holm Reflex Rows" };
                var reflex = (StandardReflexSettings)protocol.AddTest(TestType.ReflexFixedIntensity);
                // Clearing the default rows leaves exactly the ones added below, so the ipsi row
                // is index 3.
                reflex.SubReflexSettingsList.Clear();
                // four stimulus rows, the ipsi one last, at three levels of which 115 and 120 dB pass the ipsi maximum of 110
                foreach (Stimulus stimulus in new[] { Stimulus._500_Hz, Stimulus._1_kHz, Stimulus._2_kHz })
                {
                    reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { Stimulus = stimulus, Output = Output.Contralateral, StartLevel = 110, StopLevel = 120 });
                }
                // The levels are 110, 115 and 120, so there are three columns. The ipsi row's
                // index 3 is past the last level index of 2, which is the case this test covers.
                reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { Stimulus = Stimulus._1_kHz, Output = Output.Ipsi, StartLevel = 110, StopLevel = 120 });
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);

                Control matrix = Field<Control>(Shown<ImpTestUI.ReflexMatrixControl.ReflexMatrixControlFinal>(module, 0), "reflexMatrixControl1");
                object graphs = Field<object>(matrix, "graphMatrix");
                // GetGraphControl is found by reflection on the graph matrix's runtime type and
                // invoked with a row and a column; column 0 is 110 dB.
                Func<int, int, Control> cell = (row, column) => (Control)graphs.GetType().GetMethod("GetGraphControl").Invoke(graphs, new object[] { row, column });
                Assert.True(cell(3, 0).Enabled, "the ipsi row's 110 dB cell is dimmed");
                // Both cells above the ipsi maximum, at 115 and 120 dB, must be disabled.
                Assert.False(cell(3, 1).Enabled || cell(3, 2).Enabled, "the ipsi row's cells above 110 dB can be tested");
            }
        }

        [Fact]
        public void TheTympanogramViewsShowTheRightEarsValuesInTheRightEarsRed()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ViewLayoutTests), nameof(RightEarValues));
            }
        }

        private static void RightEarValues()
        {
            var protocol = new ProtocolSettings { Name = "Holm Right Values" };
            protocol.AddTest(TestType.WideBandTympanometry).AutoRun = true;
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            // Both tests run automatically; OnScreen gets the protocol and the right ear and calls
            // the checks below with the module and the suite.
            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                // the right ear's tympanogram view: its value fields, small and large, in the colour of its curve
                var tymp = Descendants(Field<Control>(module, "mainPanel")).OfType<TympControl>().Single(view => Field<EarSide>(view, "earSide") == EarSide.Right);
                Assert.Equal(Colors.Red, Field<Label>(Field<Control>(tymp, "textFieldSmall"), "labelVolumeValue").ForeColor);
                Assert.Equal(Colors.Red, Field<Label>(Field<Control>(tymp, "textFieldLarge"), "labelVolumeValue").ForeColor);

                // the three wideband tympanograms' value fields, the Menière peaks' among them
                Shown<WideBandGenerelTympControl>(module, 0);
                // Showing test 0 is what puts the wideband views into mainPanel; the control Shown
                // returns is not needed here.
                var widebands = Descendants(Field<Control>(module, "mainPanel")).OfType<WideBandGenerelTympControl>().ToArray();
                Assert.Equal(3, widebands.Length);
                foreach (var wideband in widebands)
                {
                    Assert.Equal(Colors.Red, Field<Label>(Field<Control>(wideband, "textFieldLarge"), "labelVolumeValue").ForeColor);
                    Assert.Equal(Colors.Red, Field<Label>(Field<Control>(wideband, "textFieldMenieres"), "labelPresPnt1Value").ForeColor);
                }
            });
        }

        [Fact]
        public void TheCompensatedTympanogramOfAnEarWithoutAMeasuredVolumeShowsItsYGAndBCurves()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ViewLayoutTests), nameof(CompensatedWithoutVolume));
            }
        }

        private static void CompensatedWithoutVolume()
        {
            using (var tymp = new ImpTestUI.GenerelTympControl())
            {
                // The probe frequency and compensated mode are set before any data arrives.
                tymp.SetPropeFrequency(226);
                tymp.ShowCompensated(true);
                // a line whose ear volume came as NaN: its point at 0 daPa, then one at 100 daPa of 1.0 mmho at 60°
                var line = new TympanometryTestDataLine { EarChannelVolume = double.NaN };
                line.ResultData.AddXYPoint(new XYPoint(0, 0.8));
                line.ResultData.AddPhase(0);
                // UpdateGraph takes the one-point line first, and AddDataPoint then appends the
                // second point with its pressure, admittance and phase in degrees.
                tymp.UpdateGraph(new List<TympanometryTestDataLine> { line });
                tymp.AddDataPoint(100, 1.0, 60);

                // Y keeps the measured 0.8 and 1.0, not shifted by the first point. G is 1.0·cos
                // 60° = 0.5 and B is 1.0·sin 60° = √3/2 ≈ 0.866, each checked to six places, and
                // each kind has a single curve.
                Assert.Equal(new[] { 0.8, 1.0 }, Field<List<LineCurve>>(tymp, "yCurves").Single().DataList.Select(point => point.Y));
                Assert.Equal(0.5, Field<List<LineCurve>>(tymp, "gCurves").Single().DataList.Last().Y, 6);
                Assert.Equal(Math.Sqrt(3) / 2, Field<List<LineCurve>>(tymp, "bCurves").Single().DataList.Last().Y, 6);
            }
        }

        [Fact]
        public void AfterAWidebandAndATympanometryRunADataSetOfTheWidebandTestCanBeChosenInItsView()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ViewLayoutTests), nameof(ChosenDataSet));
            }
        }

        private static void ChosenDataSet()
        {
            var protocol = new ProtocolSettings { Name = "Holm Data Set" };
            protocol.AddTest(TestType.WideBandTympanometry).AutoRun = true;
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                // both tests chosen and the protocol run once more, so the wideband test has two data sets of the ear
                LogicManager.Instance().AutoRunCheckBoxChanged(0, true);
                LogicManager.Instance().AutoRunCheckBoxChanged(1, true);
                bool ended = false;
                // The handler is subscribed before the start so that the end of this run cannot be
                // missed.
                LogicManager.Instance().ProtocolEndedEvent += () => ended = true;
                // The start and the wait run inside ModalDialog.Answer, which accepts any dialog
                // that appears through its AcceptButton; the wait is bounded by the limit of 120
                // given to Until.
                ModalDialog.Answer(() =>
                {
                    module.StartProtocol(EarSide.Right, protocol.Name);
                    Assert.True(Until(() => ended, 120), "the second run did not end");
                }, dialog => dialog.AcceptButton.PerformClick());
                // Pumps the events left over from the run before the view is shown.
                Application.DoEvents();

                // back on the wideband test's view, the user picks the first data set from the 3D graph's menu
                var graph = Field<Control>(Shown<WideBandTympanometryControl>(module, 0), "tymp3DGraphControl");
                var menu = Field<ContextMenuStrip>(graph, "contextMenuStrip1");
                // The menu is opened at the graph's top-left, as the user would open it, and then
                // its first item named DataSet is clicked.
                menu.Show(graph, Point.Empty);
                var first = menu.Items.OfType<ToolStripMenuItem>().First(item => item.Name == "DataSet");
                first.PerformClick();
                menu.Close();
                // Each data set item carries its WideBandTympTestDataMatrix in Tag, and after the
                // click that matrix must report itself as selected.
                Assert.True(((WideBandTympTestDataMatrix)first.Tag).IsSelected(), "the first data set is not the one chosen");
            });
        }

        /// <summary>The view the impedance screen shows for the protocol's test.</summary>
        private static T Shown<T>(IMPMainUI module, int test) where T : Control
        {
            // The side is its default value and the guid is empty, so only the test index chooses
            // the view. Events are pumped so the view is laid out before it is searched.
            module.ShowTest(default(ZALNERO.Common.GeneralHardware.DeviceSync.Side), Guid.Empty, test);
            Application.DoEvents();
            // First takes the earliest match in depth-first order, where a parent comes before its
            // children.
            return Descendants(Field<Control>(module, "mainPanel")).OfType<T>().First();
        }

        internal static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            // Recursive and lazy: each child is yielded followed by all of its own descendants,
            // and nothing is walked until the sequence is enumerated.
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>Two controls of a view (its fields) inside their parent and not over each other.</summary>
        private static void InsideAndApart(Control view, Control parent, string first, string second)
        {
            // Both fields are read from view by name but tested against parent's client area, so
            // parent must be the control their bounds are relative to. Edges that only touch do
            // not count as overlap, since IntersectsWith needs a shared area.
            Control one = Field<Control>(view, first);
            Control other = Field<Control>(view, second);
            Assert.True(parent.ClientRectangle.Contains(one.Bounds) && parent.ClientRectangle.Contains(other.Bounds), $"{first} {one.Bounds}, {second} {other.Bounds} in {parent.ClientRectangle}");
            Assert.False(one.Bounds.IntersectsWith(other.Bounds), $"{first} {one.Bounds} over {second} {other.Bounds}");
        }
    }
}
