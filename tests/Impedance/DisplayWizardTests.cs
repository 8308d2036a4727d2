/*
 * Drives the display wizard form directly and through the impedance protocol setup, with each test
 * body run by name in its own program domain. The wizard is shown, sections are added through its
 * context menu by index, ticking a test's check box ties the current display to that test, and OK
 * builds the Panels list. The tests check which views are placed, that their cells don't overlap,
 * the associated test index, reloading a saved display whose first view is no longer offered, and
 * the setup's path from the test setup menu to the screen showing the third test's display.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.DisplayWizard;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;
using static Tests.Suite.SuiteOnScreen;
using EntertainmentControl = ImpTestUI.EntertainmentControl;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using ReflexDecayControl = ImpTestUI.ReflexDecayControl;
using ReflexLatencyControl = ImpTestUI.ReflexLatencyControl;
using ReflexMatrixControlFinal = ImpTestUI.ReflexMatrixControl.ReflexMatrixControlFinal;
using TympControl = ImpTestUI.TympControl;

namespace Tests.Impedance
{
    /// <summary>
    /// The display wizard as the impedance protocol setup opens it: a new layout for the
    /// protocol's tests, with the test view of each test type to place.
    /// </summary>
    public class DisplayWizardTests
    {
        [Fact]
        public void TwoSectionsPlacedOnADisplayAndATestTickedForItBecomeTheDisplayOfThatTestSideBySide()
        {
            // the test views take the impedance module's managers, which live as long as the program
            ProgramDomain.Run(typeof(DisplayWizardTests), nameof(PlaceTwoSections));
        }

        private static void PlaceTwoSections()
        {
            // The order of the offered views sets the order of the menu's sections: decay comes
            // before tympanometry.
            var views = new List<UserControlClass> { new UserControlClass(new ReflexDecayControl(), "Decay"), new UserControlClass(new TympControl(TestType.Tympanometry), "Tympanometry") };
            // Index 0 is a pause cast from -1, so it has no test type; the decay test sits at
            // index 1.
            var tests = new List<TestEntry>
            {
                new TestEntry { testName = "Pause", testType = (DWTestType)(-1) },
                new TestEntry { testName = "Decay 1 kHz", testType = (DWTestType)TestType.Decay },
            };

            using (var wizard = new DisplayWizardForm(new List<PanelExport>(), views, tests, false, false))
            {
                wizard.Show();
                // the display's menu: add display, add combined, a separator, then a section per view
                Field<ContextMenuStrip>(wizard, "contextMenuStrip1").Items[3].PerformClick();
                // Items[4] adds the tympanometry section to the same display.
                Field<ContextMenuStrip>(wizard, "contextMenuStrip1").Items[4].PerformClick();
                // The decay entry is found by name, so the pause entry is passed over.
                ProtocolEntry decay = Field<Control>(wizard, "TestLayoutPanel").Controls.Cast<ProtocolEntry>().Single(entry => entry.TestName == "Decay 1 kHz");
                Click(decay.checkBox);
                Field<Button>(wizard, "OK").PerformClick();

                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                PanelExport display = Assert.Single(wizard.Panels);
                // Sorting by type name leaves the panel's own order unchecked.
                Assert.Equal(new[] { typeof(ReflexDecayControl), typeof(TympControl) }, display.panel.Controls.Cast<Control>().Select(view => view.GetType()).OrderBy(type => type.Name));
                // each in cells of its own
                var cells = display.panel.Controls.Cast<Control>().SelectMany(view => Enumerable.Range(display.panel.GetColumn(view), display.panel.GetColumnSpan(view))
                    .SelectMany(column => Enumerable.Range(display.panel.GetRow(view), display.panel.GetRowSpan(view)).Select(row => (column, row)))).ToList();
                // Every (column, row) in each view's span is listed, and a duplicate would mean
                // two views overlap; e.g. column 0 with span 2 and row 0 with span 1 give (0,0)
                // and (1,0).
                Assert.Equal(cells.Count, cells.Distinct().Count());
                // The display belongs to index 1, the decay test; the pause was not ticked.
                Assert.Equal(new[] { 1 }, display.associatedDisplays);
            }
        }

        [Fact]
        public void TheTympanometryViewForNoEarOfItsOwnIsPlacedOnADisplay()
        {
            ProgramDomain.Run(typeof(DisplayWizardTests), nameof(PlaceTheTympanogram));
        }

        private static void PlaceTheTympanogram()
        {
            // as the protocol setup hands it over: the view of a tympanometry test, for no ear of its own
            var views = new List<UserControlClass> { new UserControlClass(new TympControl(TestType.Tympanometry), "Tympanometry") };
            // With one test, Single picks its entry in the layout panel.
            var tests = new List<TestEntry> { new TestEntry { testName = "Tymp 226 Hz", testType = (DWTestType)TestType.Tympanometry } };

            using (var wizard = new DisplayWizardForm(new List<PanelExport>(), views, tests, false, false))
            {
                wizard.Show();
                Field<ContextMenuStrip>(wizard, "contextMenuStrip1").Items[3].PerformClick();
                Click(Field<Control>(wizard, "TestLayoutPanel").Controls.Cast<ProtocolEntry>().Single().checkBox);
                Field<Button>(wizard, "OK").PerformClick();

                PanelExport display = Assert.Single(wizard.Panels);
                // The view is placed although it was made for no ear of its own.
                Assert.IsType<TympControl>(Assert.Single(display.panel.Controls.Cast<Control>()));
            }
        }

        [Fact]
        public void ASavedDisplayWhoseFirstSectionIsAViewNoLongerOfferedStillLoadsTheSectionAfterIt()
        {
            ProgramDomain.Run(typeof(DisplayWizardTests), nameof(LoadPastAnUnofferedSection));
        }

        private static void LoadPastAnUnofferedSection()
        {
            var tests = new List<TestEntry> { new TestEntry { testName = "Decay 1 kHz", testType = (DWTestType)TestType.Decay } };
            List<PanelExport> saved;
            // The first wizard saves a display with both sections, and its Panels are kept after
            // the form is disposed.
            using (var wizard = new DisplayWizardForm(new List<PanelExport>(), new List<UserControlClass> { new UserControlClass(new ReflexDecayControl(), "Decay"), new UserControlClass(new TympControl(TestType.Tympanometry), "Tympanometry") }, tests, false, false))
            {
                wizard.Show();
                Field<ContextMenuStrip>(wizard, "contextMenuStrip1").Items[3].PerformClick();
                Field<ContextMenuStrip>(wizard, "contextMenuStrip1").Items[4].PerformClick();
                Click(Field<Control>(wizard, "TestLayoutPanel").Controls.Cast<ProtocolEntry>().Single().checkBox);
                Field<Button>(wizard, "OK").PerformClick();
                saved = wizard.Panels;
            }

            // opened again where only the view of the display's second section is offered
            System.Type kept = Assert.Single(saved).panel.Controls[1].GetType();
            // Only the type of the saved panel's second control is offered again, so the first
            // section's view is missing.
            var views = new List<UserControlClass> { kept == typeof(TympControl) ? new UserControlClass(new TympControl(TestType.Tympanometry), "Tympanometry") : new UserControlClass(new ReflexDecayControl(), "Decay") };
            // The saved panels become the wizard's starting layout.
            using (var wizard = new DisplayWizardForm(saved, views, tests, false, false))
            {
                wizard.Show();
                Field<Button>(wizard, "OK").PerformClick();

                PanelExport display = Assert.Single(wizard.Panels);
                // The missing section is dropped and the other one still loads.
                Assert.Equal(kept, Assert.Single(display.panel.Controls.Cast<Control>()).GetType());
            }
        }

        [Fact]
        public void TheProtocolSetupsWizardListsItsTestsViewsAndTheEntertainmentViewAndADisplayOnItsSecondTabIsTheThirdTestsDisplay()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(DisplayWizardTests), nameof(SecondDisplayForTheThirdTest));
            }
        }

        private static void SecondDisplayForTheThirdTest()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                // Three tests: tympanometry at index 0, reflex at index 1 and latency at index 2.
                var protocol = new ProtocolSettings { Name = "Holm Display Check" };
                protocol.AddTest(TestType.Tympanometry);
                protocol.AddTest(TestType.Reflex);
                protocol.AddTest(TestType.Latency);
                // The protocol is added to the holder's list and loaded as selected before the
                // setup dialog opens.
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                List<System.Type> views = null;

                // the wizard's views noted; display 0: the tympanometry view for the first test; display 1: the entertainment view for the third; OK, Apply, OK
                ModalDialog.Answer(() => Field<ToolStripMenuItem>(module, "testSetupToolStripMenuItem").PerformClick(), dialog =>
                {
                    // Answer handles each modal dialog as it opens: the setup dialog, the wizard
                    // it opens, and any other through its accept button.
                    if (dialog is ProtocolSetupDialog setup)
                    {
                        // The wizard is handled in the branch below before this click returns, so
                        // Apply and OK act on its result.
                        Field<Button>(setup, "displayWizardButton").PerformClick();
                        Field<Button>(setup, "buttonApply").PerformClick();
                        Field<Button>(setup, "buttonOk").PerformClick();
                    }
                    else if (dialog is DisplayWizardForm wizard)
                    {
                        // controlContainer holds the views offered, read before any change.
                        views = Field<List<UserControlClass>>(wizard, "controlContainer").Select(view => view.UserControl.GetType()).ToList();
                        ToolStripItemCollection menu = Field<ContextMenuStrip>(wizard, "contextMenuStrip1").Items;
                        var tests = Field<Control>(wizard, "TestLayoutPanel").Controls.Cast<ProtocolEntry>().ToList();
                        // The first view's section goes on display 0, which the first test's box
                        // then ties to that test.
                        menu[3].PerformClick();
                        Click(tests[0].checkBox);
                        // menu[0] adds a second display, and the next section goes onto it.
                        menu[0].PerformClick();
                        // The last item is the section of the last view offered, the entertainment
                        // view.
                        menu[menu.Count - 1].PerformClick();
                        // Ticking the third test ties display 1 to it.
                        Click(tests[2].checkBox);
                        Field<Button>(wizard, "OK").PerformClick();
                    }
                    else
                    {
                        dialog.AcceptButton.PerformClick();
                    }
                });

                // The offered views follow the protocol's tests and end with the entertainment
                // view.
                Assert.Equal(new[] { typeof(TympControl), typeof(ReflexMatrixControlFinal), typeof(ReflexLatencyControl), typeof(EntertainmentControl) }, views);
                // Shows test index 2, with the default side and an empty guid.
                module.ShowTest(default(ZALNERO.Common.GeneralHardware.DeviceSync.Side), System.Guid.Empty, 2);
                // DoEvents lets the queued messages lay out the panel.
                Application.DoEvents();
                // mainPanel holds one control, whose only child must be the entertainment view.
                Control shown = Assert.Single(Field<Control>(module, "mainPanel").Controls.Cast<Control>());
                Assert.IsType<EntertainmentControl>(Assert.Single(shown.Controls.Cast<Control>()));
            }
        }
    }
}
