/*
 * Drives the impedance module on screen through its protocol setup: a protocol holding one test of
 * each listed type is added and loaded, then the setup is opened twice from the menu. Each modal
 * dialog that appears is answered according to its type. On the settings dialog every test page is
 * shown in turn and checked for controls that are clipped or overlap, and on pages listed in
 * Changes a value is changed on the first opening and must read back the same on the second. The
 * protocol-wide start mode is flipped and saved on the first opening, then checked and cancelled,
 * and the stored probe tone is checked at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI.WBT;
using static Tests.Suite.SuiteOnScreen;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using ComboBox = System.Windows.Forms.ComboBox;
using ListView = System.Windows.Forms.ListView;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using RadioButton = System.Windows.Forms.RadioButton;

namespace Tests.Impedance
{
    /// <summary>
    /// The test settings pages of the impedance protocol setup (Menu > Setup > Protocol setup >
    /// settings) on the suite in simulation mode, for a protocol of the test types they edit.
    /// </summary>
    public class TestSettingsPagesTests
    {
        /// <summary>
        /// The work is done in PagesChangedAndReopened, handed to ProgramDomain.Run by type and
        /// name inside a SettingsFolder that is disposed once the run returns.
        /// </summary>
        [Fact]
        public void EachSettingsPageAndTheProtocolSettingsShowTheirControlsApartAndKeepAValueChangedAfterOkAndReopen()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(TestSettingsPagesTests), nameof(PagesChangedAndReopened));
            }
        }

        /// <summary>Per page: the control changed, the change made on the first opening, the value it shows then.</summary>
        private static readonly Dictionary<Type, (string Field, Action<Control> Change, Func<Control, object> Shown)> Changes = new Dictionary<Type, (string, Action<Control>, Func<Control, object>)>
        {
            // Each entry names the field to change, how to change it and how to read it back;
            // combo index 3 is the entry later expected to show 1000 Hz, and check boxes are
            // changed through Click.
            [typeof(TympanometrySetupControl)] = ("probeToneFreqComboBox", box => ((ComboBox)box).SelectedIndex = 3, box => ((ComboBox)box).Text),
            [typeof(ReflexDecaySetupControl)] = ("sliderDuration", slider => ((Slider)slider).Value = 20, slider => ((Slider)slider).Value),
            [typeof(ReflexLatencySetupControl)] = ("showWarningComboBox", box => ((ComboBox)box).SelectedIndex = 2, box => ((ComboBox)box).Text),
            [typeof(ETF1SetupControl)] = ("startPressureScrollBar", bar => ((SetupScrollBar)bar).Value = -100, bar => ((SetupScrollBar)bar).Value),
            [typeof(ETF2SetupControl)] = ("startPressureScrollBar", bar => ((SetupScrollBar)bar).Value = -100, bar => ((SetupScrollBar)bar).Value),
            [typeof(ETF3SetupControl)] = ("testDurationScrollBar", bar => ((SetupScrollBar)bar).Value = 20, bar => ((SetupScrollBar)bar).Value),
            [typeof(ESRTSetupControl)] = ("scrollbarSmoothingIndex", bar => ((SetupScrollBar)bar).Value = 5, bar => ((SetupScrollBar)bar).Value),
            [typeof(PauseSetupControl)] = ("EditTextBox", text => text.Text = "Swallow now", text => text.Text),
            [typeof(WideBandTympanometrySetupControl2)] = ("checkBoxMultiColor", Click, box => ((CheckBox)box).Checked),
            [typeof(WideBandAbsorbanceSetupControl)] = ("checkBoxRunTestAtPeakPressure", Click, box => ((CheckBox)box).Checked),
        };

        private static void PagesChangedAndReopened()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                // One test of each type, named after its type, so the settings dialog lists one
                // row per test.
                var protocol = new ProtocolSettings { Name = "Holm Every Page" };
                foreach (TestType type in new[] { TestType.Tympanometry, TestType.Reflex, TestType.ReflexDecay, TestType.ReflexLatency, TestType.Etf1, TestType.Etf2, TestType.Etf3, TestType.ESRT, TestType.Pause, TestType.WideBandTympanometry, TestType.WideBandAbsorbance })
                {
                    protocol.AddTest(type).TestName = type.ToString();
                }

                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                var shown = new Dictionary<Type, object>();
                // The start mode is switched to whichever it is not: automatic if the protocol is
                // not automatic now, manual otherwise.
                bool toAutomatic = protocol.TitanSettingState != TitanSettingState.Automatic;
                // The first opening changes values and saves them; the second changes nothing and
                // only reads back what the first left.
                for (int opening = 0; opening < 2; opening++)
                {
                    bool first = opening == 0;
                    // Clicking the menu item opens a chain of modal dialogs, and each one is
                    // passed to this handler as it appears.
                    ModalDialog.Answer(() => Field<ToolStripMenuItem>(module, "testSetupToolStripMenuItem").PerformClick(), dialog =>
                    {
                        if (dialog is ProtocolSetupDialog setup)
                        {
                            // Selects the first row of selectedListView, opens its settings and
                            // then closes the setup with OK.
                            Field<ListView>(setup, "selectedListView").Items[0].Selected = true;
                            Field<Button>(setup, "settingsButton").PerformClick();
                            Field<Button>(setup, "buttonOk").PerformClick();
                        }
                        else if (dialog is SettingsDialog settings)
                        {
                            ListView tests = Field<ListView>(settings, "testListView");
                            // Walks the rows from last to first; the entry of ControlList at the
                            // same index is the page that row shows.
                            for (int index = tests.Items.Count - 1; index >= 0; index--)
                            {
                                // as a click on its row: the row alone selected
                                tests.SelectedItems.Clear();
                                tests.Items[index].Selected = true;
                                // DoEvents lets the selection change be handled, and Until then
                                // polls, with a limit of 5, for the page to be placed in the
                                // dialog.
                                Application.DoEvents();
                                Control page = settings.ControlList[index];
                                Assert.True(Until(() => page.Parent != null, 5), page.Name + " was not shown");
                                Apart(page);
                                // The ETF1 page's instruction button opens a PauseDialog, which
                                // the PauseDialog branch below checks and closes before the loop
                                // goes on.
                                if (page is ETF1SetupControl)
                                {
                                    // its instruction opens the pause dialog
                                    Field<Button>(page, "firstInstructionButton").PerformClick();
                                }

                                // Pages with no entry in Changes are checked for layout only.
                                if (!Changes.TryGetValue(page.GetType(), out var change))
                                {
                                    continue;
                                }

                                Control changed = Field<Control>(page, change.Field);
                                if (first)
                                {
                                    // Before index 3 is chosen on the first opening, the probe
                                    // tone combo must still show 226 Hz.
                                    Assert.True(page is not TympanometrySetupControl || changed.Text == "226 Hz", "the probe tone shown is " + changed.Text);
                                    change.Change(changed);
                                    shown[page.GetType()] = change.Shown(changed);
                                }

                                // On the first opening this only confirms the change took; on the
                                // second, with nothing changed, it shows the value was kept
                                // through OK and reopening.
                                Assert.Equal(shown[page.GetType()], change.Shown(changed));
                            }

                            // Index 3 of the probe tone combo shows 1000 Hz, the same value
                            // checked in the saved protocol at the end.
                            Assert.Equal("1000 Hz", shown[typeof(TympanometrySetupControl)]);
                            // Protocol settings opens GeneralProtocolSettings, answered in its own
                            // branch, before OK closes the settings dialog.
                            Field<Button>(settings, "buttonProtocolSettings").PerformClick();
                            Field<Button>(settings, "buttonOK").PerformClick();
                        }
                        else if (dialog is PauseDialog pause)
                        {
                            Apart(pause);
                            Field<Button>(pause, "button2").PerformClick();
                        }
                        else if (dialog is GeneralProtocolSettings general)
                        {
                            Apart(general);
                            RadioButton startMode = Field<RadioButton>(general, toAutomatic ? "radioButtonAutomaticStart" : "radioButtonManualStart");
                            // The chosen mode is unchecked before the first save and checked on
                            // the second opening; Save keeps it, and Cancel on the second opening
                            // leaves it as saved.
                            Assert.Equal(!first, startMode.Checked);
                            startMode.Checked = true;
                            Field<Button>(general, first ? "buttonSave" : "buttonCancel").PerformClick();
                        }
                        else
                        {
                            // Any other dialog is closed through its accept button.
                            dialog.AcceptButton.PerformClick();
                        }
                    });
                }

                // The stored protocol holds exactly one tympanometry test, and its probe tone of
                // 1000 shows that OK on the settings dialog saved the combo's choice.
                Assert.Equal(1000, ProtocolSettingsHolder.Instance().GetProtocolSettings(protocol.Name).TestsList.OfType<TympanometrySettings>().Single().ProbeToneFrequency);
            }
        }

        /// <summary>
        /// Each shown control lies inside its parent's client area and over no other shown one; so
        /// do the children of each, on each tab (but the lines a scrolled list places, the insides of
        /// the list, combo and scroll controls, and the tymp selections, which place theirs in code).
        /// </summary>
        private static void Apart(Control parent)
        {
            // Visible is false for a control whose parent is hidden, so the controls of a tab
            // count only while that tab is selected.
            Control[] shown = parent.Controls.Cast<Control>().Where(control => control.Visible).ToArray();
            foreach (Control control in shown)
            {
                Assert.True(parent.ClientRectangle.Contains(control.Bounds), parent.Name + ": " + control.Name + " " + control.Bounds + " is not inside " + parent.ClientRectangle);
                // Bounds are in the parent's coordinates, so siblings compare directly, and the
                // first overlap found fails with both names and bounds.
                Control over = shown.FirstOrDefault(other => other != control && other.Bounds.IntersectsWith(control.Bounds));
                Assert.True(over == null, parent.Name + ": " + control.Name + " " + control.Bounds + " lies over " + over?.Name + " " + over?.Bounds);
                // && binds before ||, so the AutoScroll exemption covers plain panels only; a
                // TableLayoutPanel, itself a Panel, is still entered through the last clause even
                // when it scrolls.
                if (control is System.Windows.Forms.GroupBox || control is System.Windows.Forms.Panel && !((System.Windows.Forms.Panel)control).AutoScroll || control is UserControl && control is not TympSelectionControl || control is System.Windows.Forms.TableLayoutPanel)
                {
                    Apart(control);
                }
                else if (control is System.Windows.Forms.TabControl tabs)
                {
                    foreach (System.Windows.Forms.TabPage tab in tabs.TabPages)
                    {
                        // Each tab is selected and its events handled before it is checked, since
                        // its controls are not visible otherwise; the last tab stays selected
                        // afterwards.
                        tabs.SelectedTab = tab;
                        Application.DoEvents();
                        Apart(tab);
                    }
                }
            }
        }
    }
}
