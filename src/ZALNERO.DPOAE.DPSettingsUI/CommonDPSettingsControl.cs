/*
 * Presents a test settings object for editing: stop criteria and time limits, a table of
 * per-frequency rows, reliability, and display options, spread over four tab pages. SetValues
 * loads the settings into the controls with the initializing flag raised, so the handlers it
 * triggers change neighbouring controls but report nothing, and it then keeps the settings as
 * currentSettings. After loading, almost every control handler ends in OnHasChanged, which marks
 * IsDirty, copies every control state into currentSettings.CommonSettings, keeps the frequency
 * rows and the pass counter consistent, and raises PropertyChanged. The two time sliders use coded
 * positions, which CalcTimeout, SecondsToTimeSet and SetValues translate between slider steps,
 * stored seconds and label text.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.SuiteCommon.SuiteUi;

#endregion

namespace ZALNERO.DPOAE.DPSettingsUI
{
    /// <summary>
    /// Control responsible for displaying DP Test specific options.
    /// </summary>
    public class CommonDPSettingsControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Describes a time limit for the label. CalcTimeout puts seconds in Value, while
        /// SecondsToTimeSet puts minutes plus 120 there. At most one of Seconds and Unlimited is
        /// true.
        /// </summary>
        private struct TimeSet
        {
            /// <summary>
            /// Holds 0 when Unlimited is true.
            /// </summary>
            public int Value;
            /// <summary>
            /// Number shown on the label: seconds when Seconds is true, otherwise minutes;
            /// SetTimeValue adds the unit text.
            /// </summary>
            public int DisplayValue;
            /// <summary>
            /// Selects the seconds unit in SetTimeValue, which tests it before Unlimited.
            /// </summary>
            public bool Seconds;
            /// <summary>
            /// Makes the label show the unlimited text; Value and DisplayValue are both 0 then.
            /// </summary>
            public bool Unlimited;
        }

        /// <summary>
        /// Gets value indicating whether the settings are dirty.
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// Re-entry guard. While it is true, OnHasChanged and SetCheckBoxState return at once and
        /// the select-all handler ignores state changes. SetValues raises it for the whole load;
        /// the select-all handler and SetCheckBoxState raise it briefly.
        /// </summary>
        private bool initializing;

        /// <summary>
        /// Assigned by SetValues. OnHasChanged writes control states into its CommonSettings, and
        /// AddFrequency and RemoveFrequency use its frequency list to find row positions.
        /// </summary>
        private TestSettings currentSettings;

        /// <summary>
        /// Sets a value indicating whether all controls are enabled.
        /// </summary>
        public bool Enabled
        {
            // This hides Control.Enabled, so a caller using a Control reference sets the base
            // property instead.
            set
            {
                // Starts at this control with force false. This control is none of the listed
                // types, so the walk moves on to its children.
                EnableControls(this, value, false);
            }
        }

        /// <summary>
        /// Recursive - Enables or disables all children controls.
        /// </summary>
        /// <param name="control">The  control.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        private void EnableControls(Control control, bool enabled, bool force)
        {
            // tabPage2 always stays enabled, and its children are not visited.
            if (control.Name == "tabPage2")
            {
                // Tested by name before the type test below, because tabPage2 is a TabPage and
                // would otherwise be switched like the other pages.
                control.Enabled = true;
                return;
            }
            // The frequency panel and its rows are switched together with the select-all box,
            // which sits on tabPage2 outside the panel.
            if (control.Name == "flowLayoutPanelFrequency")
            {
                checkBoxSelectAll.Enabled = enabled;
                foreach (object controlinner in control.Controls)
                {
                    EnableControls((Control)controlinner, enabled, true);
                }
                return;
            }
            // Only these control types are switched directly; force switches every row of the
            // frequency panel whatever its type.
            if (control is ZALNERO.Common.UI.TabPage || control is ZALNERO.Common.UI.ListBox || control is ZALNERO.Common.UI.Button || control is ZALNERO.Common.UI.TextBox || control is ZALNERO.Common.UI.RadioButton || force)
            {
                // Children of a switched control keep their own Enabled values; WinForms shows
                // them disabled through the parent.
                control.Enabled = enabled;
            }
            // Children are visited only when this control was not switched directly.
            else if (control.HasChildren)
            {
                foreach (object controlinner in control.Controls)
                {
                    EnableControls((Control)controlinner, enabled, false);
                }
            }
        }

        /// <summary>
        /// Occurs when something has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonDPSettingsControl"/> class.
        /// </summary>
        public CommonDPSettingsControl()
        {
            // Must run first, because UpdateResources and the subscription below use controls that
            // InitializeComponent creates.
            InitializeComponent();
            // Replaces the texts that InitializeComponent applied from the control's resource file
            // with strings from the shared resource classes.
            UpdateResources();
            // Overrides the DarkRed back color set in InitializeComponent.
            BackColor = Color.Transparent;
            // Reliability edits take the same path, so they are written into
            // CommonSettings.Reliability.
            reliabilityControl1.PropertyChanged += OnHasChanged;
        }

        /// <summary>
        /// Updates all label captions.
        /// </summary>
        private void UpdateResources() {
            // Stop criteria page
            groupBox1.Text = Resources.GroupBoxHeaderCommonTestSettings;
            tabPageStopCriteria.Text = Resources.StopCriteriaSettings;
            // The unqualified Resources is the SuiteResources class from the using directives;
            // DP-specific captions name the DPCommon resource class in full.
            tabPage2.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.DpCriteria;
            label1.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.F2LowerCase;
            label3.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.MinimumDpLevelTableHeader;
            labelSNR.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.SnrTableHeader;
            label5.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.DpToleranceTableHeader;
            label6.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.ResidualNoiseTableHeader;
            labelRequiredForPass.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.RequiredForPassTableHeader;
            tabPageDPReliability.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.DPReliability;
            // Display settings page
            tabPage4.Text = Resources.DisplaySettings;
            groupBox3.Text = Resources.GroupBoxHeaderEars;
            radioButtonSingleView.Text = Resources.MonauralView;
            radioButtonDualView.Text = Resources.BinauralView;
            checkBoxSummaryView.Text = Resources.CheckBoxSummaryView;
            groupBox2.Text = Resources.GroupBoxHeaderDetails;
            checkBoxProbeCheck.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.DisplayProbeCheckGraph;
            checkBoxResponse.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.DisplayResponseGraph;
            radioButtonBasicView.Text = Resources.BasicView;
            radioButtonAdvancedView.Text = Resources.AdvancedView;
            // Stop criteria page
            checkBoxRunInLoops.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.String_DPSettings_RunInLoops;
            labelMaxPointTime.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.String_DPSettings_MaxPointTime;
            labelMaxTestTime.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.String_DPSettings_MaxTestTime;
            checkBoxDPFound.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.String_DPSettings_IncludeDPCriteria;
            checkBoxPassRefer.Text = Resources.CheckBoxEnablePassRefer;
            checkBoxResidualNoise.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.String_DPSettings_IncludeResidualnoise;
            label2.Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.String_DPSettings_MinNoOfPointsForPass;
        }

        /// <summary>
        /// Event handler.
        /// Fires when checkBoxDPFound checkbox is checked.
        /// </summary>
        private void CheckBoxDPFound_CheckedChanged(object sender, EventArgs e)
        {
            // Pass/refer applies only to DPGram tests with the DP criterion on. Clearing the DP
            // criterion also clears pass/refer.
            checkBoxPassRefer.Enabled = checkBoxDPFound.Checked && currentSettings.CommonSettings.TestType == TestType.DPGram;
            // When this turns pass/refer off, that box's own handler runs first and reports
            // EnablePassRefer; the StopCriteriaDP report below follows it.
            checkBoxPassRefer.Checked = checkBoxDPFound.Checked && checkBoxPassRefer.Checked;
            numericUpDownNumberOfPasses.Enabled = checkBoxPassRefer.Checked && checkBoxDPFound.Checked;
            // This name matches no special branch in OnHasChanged, which rebuilds the stop
            // condition from both stop boxes.
            OnHasChanged(this, new PropertyChangedEventArgs("StopCriteriaDP"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when checkBoxResidualNoise checkbox is checked.
        /// </summary>
        private void checkBoxResidualNoise_CheckedChanged(object sender, EventArgs e)
        {
            // OnHasChanged uses this name to copy the residual-noise flag onto every frequency
            // row.
            OnHasChanged(this, new PropertyChangedEventArgs("ResidualNoise"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when sliderMaxTestTime value gets changed.
        /// </summary>
        private void sliderMaxTestTime_ValueChanged(object sender, EventArgs e)
        {
            // OnHasChanged turns the slider position into seconds through CalcTimeout, which also
            // updates the label.
            OnHasChanged(this,new PropertyChangedEventArgs("MaxTestTime"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when when the checkBoxPassRefer checkbox is checked.
        /// </summary>
        private void checkBoxPassRefer_CheckedChanged(object sender, EventArgs e)
        {
            Disclaimer disclaimer = new Disclaimer(Resources.PassReferDisclaimer);
            // The disclaimer must be accepted whenever the box is checked outside loading.
            // Unchecking it re-enters this handler with Checked false, and that inner call reports
            // the change.
            if (!initializing && checkBoxPassRefer.Checked && disclaimer.ShowDialog(this) != DialogResult.OK)
            {
                checkBoxPassRefer.Checked = false;
                return;
            }

            // The pass counter can be changed only with pass/refer on. Clearing pass/refer leaves
            // the last count in place.
            numericUpDownNumberOfPasses.Enabled = checkBoxPassRefer.Checked;
            if (checkBoxPassRefer.Checked) // then default
            {
                // Default: a pass is required at every frequency.
                numericUpDownNumberOfPasses.Value = flowLayoutPanelFrequency.Controls.Count;
            }

            OnHasChanged(this, new PropertyChangedEventArgs("EnablePassRefer"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when vlaue gets changed.
        /// </summary>
        private void numericUpDownNumberOfPasses_ValueChanged(object sender, EventArgs e)
        {
            // Also fires when code assigns Value, as AddFrequency and the pass/refer handler do.
            // During SetValues, OnHasChanged drops the report.
            OnHasChanged(this, new PropertyChangedEventArgs("MinimumPasses"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when value gets changed.
        /// </summary>
        private void sliderMaxPointTestTime_ValueChanged(object sender, EventArgs e)
        {
            // OnHasChanged stores position 61 as 0 and refreshes the point time label through
            // SetPointTimeValue.
            OnHasChanged(this, new PropertyChangedEventArgs("MaxPointTestTime"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when radioButtonSingleView radiobutton is checked.
        /// </summary>
        private void radioButtonSingleView_CheckedChanged(object sender, EventArgs e)
        {
            // Wired to radioButtonDualView, which fires for either button of the pair. Summary
            // view is offered only with single view.
            checkBoxSummaryView.Enabled = !radioButtonDualView.Checked;
            // OnHasChanged stores SingleView from radioButtonSingleView, whichever button of the
            // pair raised the event.
            OnHasChanged(this, new PropertyChangedEventArgs("SingleView"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when checkBoxProbeCheck checkbox is checked.
        /// </summary>
        private void checkBoxProbeCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Wired to both graph boxes. Showing any detail graph forces the advanced view.
            if (checkBoxProbeCheck.Checked || checkBoxResponse.Checked)
            {
                // If this unchecks the basic view, radioButtonBasicView_CheckedChanged runs and
                // leaves the graphs alone, because the advanced view is now checked.
                radioButtonAdvancedView.Checked = true;
            }
            // Hutelihut matches no branch in OnHasChanged, so only the general write-back runs;
            // the basic view handler reports the same name.
            OnHasChanged(this, new PropertyChangedEventArgs("Hutelihut"));
        }

        /// <summary>
        /// Event fandler.
        /// Fires when checkedChanged event is fired.
        /// </summary>
        private void radioButtonBasicView_CheckedChanged(object sender, EventArgs e)
        {
            // Leaving the advanced view hides both detail graphs.
            if (!radioButtonAdvancedView.Checked)
            {
                // Each assignment that changes a box runs checkBoxProbeCheck_CheckedChanged, which
                // is wired to both boxes.
                checkBoxProbeCheck.Checked = false;
                checkBoxResponse.Checked = false;
            }
            OnHasChanged(this, new PropertyChangedEventArgs("Hutelihut"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when checkBoxSummaryView checkbox is checked.
        /// </summary>
        private void checkBoxSummaryView_CheckedChanged(object sender, EventArgs e)
        {
            // Summary view forces single view and locks out dual view while checked.
            if (checkBoxSummaryView.Checked)
            {
                // This can raise the dual view handler, which keeps summary view enabled because
                // dual view is no longer checked.
                radioButtonSingleView.Checked = true;
            }
            radioButtonDualView.Enabled = !checkBoxSummaryView.Checked;
            OnHasChanged(this, new PropertyChangedEventArgs("SummaryView"));
        }

        /// <summary>
        /// Event handler.
        /// Fires when checkBoxSelectAll checkbox is checked.
        /// </summary>
        private void checkBoxSelectAll_CheckStateChanged(object sender, EventArgs e)
        {
            // Ignores changes made by SetValues and by SetCheckBoxState, which sets this box while
            // initializing is true.
            if (initializing) { return; }
            // With ThreeState, a click on a checked box goes to Indeterminate. That is turned into
            // Unchecked, which re-enters this handler and deselects all rows.
            if (checkBoxSelectAll.CheckState == CheckState.Indeterminate)
            {
                checkBoxSelectAll.CheckState = CheckState.Unchecked;
                return;
            }
            // Stops each row's Selected change from recomputing the select-all state halfway
            // through, and stops the rows from reporting changes.
            initializing = true;
            // Only FrequencyItem children are touched; any other control in the panel is skipped.
            foreach (object control in flowLayoutPanelFrequency.Controls)
            {
                if (control is FrequencyItem)
                {
                    ((FrequencyItem)control).Selected = checkBoxSelectAll.Checked;
                }
            }
            // Any Selected reports from the rows reached OnHasChanged while the flag was up and
            // were dropped, so a select-all click raises no PropertyChanged from this control.
            initializing = false;
        }

        /// <summary>
        /// Event handler.
        /// Fires when checkBoxRunInLoops checkbox is checked.
        /// </summary>
        private void checkBoxRunInLoops_CheckStateChanged(object sender, EventArgs e)
        {
            // Exactly one of the two limits is editable: point time when not looping, total test
            // time when looping.
            labelMaxPointTime.Enabled = labelMaxPointTimeValue.Enabled = sliderMaxPointTestTime.Enabled = !checkBoxRunInLoops.Checked;
            labelMaxTestTime.Enabled = labelMaxTestTimeValue.Enabled = sliderMaxTestTime.Enabled = checkBoxRunInLoops.Checked;
            if (checkBoxRunInLoops.Checked)
            {
                sliderMaxPointTestTime.Value = 61;      // set to unlimited
                sliderMaxTestTime.Value = 60;           // set to 60s == 01:00
            }
            else
            {
                // Position 149 is the slider maximum, which CalcTimeout reads as unlimited.
                sliderMaxTestTime.Value = 149;
            }
            // The slider assignments above may already have called OnHasChanged under their own
            // names; only this call stores RunInLoops.
            OnHasChanged(this, new PropertyChangedEventArgs("RunInLoops"));
        }

        /// <summary>
        /// Method responsible for firing change events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The PropertyChangedEventArgs instance containing the event data.</param>
        protected virtual void OnHasChanged(object sender, PropertyChangedEventArgs e)
        {
            // PropertyChanged is raised after the settings below are written. While initializing,
            // nothing is raised or written.
            if (initializing) { return; }
            // Selection changes only refresh the select-all box; they do not mark the settings
            // dirty or write them back.
            if (e.PropertyName == "Selected")
            {
                if (PropertyChanged != null) { PropertyChanged(this, e); }
                // Recomputes the select-all box from the rows' Selected flags.
                SetCheckBoxState();
                return;
            }

            // Set on every reported change except a Selected change, even when the values written
            // below equal the stored ones. Nothing in this class sets it back to false.
            IsDirty = true;
            // Starts from the enum's zero value and adds one flag for each checked stop box, so
            // with both boxes clear the stored condition is that zero value.
            StopCondition stopCondition = new StopCondition();
            stopCondition |= checkBoxDPFound.Checked ? StopCondition.DpCondition : StopCondition.None;
            stopCondition |= checkBoxResidualNoise.Checked ? StopCondition.ResidualNoiseCondition : StopCondition.None;
            currentSettings.CommonSettings.StopCondition = stopCondition;
            currentSettings.CommonSettings.EnablePassRefer = checkBoxPassRefer.Checked;
            // 0 is stored when the slider is at 149, meaning unlimited. CalcTimeout also refreshes
            // the test time label.
            currentSettings.CommonSettings.MaxTestTime = CalcTimeout().Value;
            // Slider position 61 means unlimited and is stored as 0; positions 1 to 60 are stored
            // as seconds.
            currentSettings.CommonSettings.MaxPointTestTime = sliderMaxPointTestTime.Value == 61 ? 0 : sliderMaxPointTestTime.Value;
            // Refreshes the point time label from the slider position.
            SetPointTimeValue();
            currentSettings.CommonSettings.MinPasses = (int)numericUpDownNumberOfPasses.Value;
            currentSettings.CommonSettings.SingleView = radioButtonSingleView.Checked;
            currentSettings.CommonSettings.ProbeCheckVisible = checkBoxProbeCheck.Checked;
            currentSettings.CommonSettings.ResponseVisible = checkBoxResponse.Checked;
            currentSettings.CommonSettings.AdvancedView = radioButtonAdvancedView.Checked;
            currentSettings.CommonSettings.SummaryView = checkBoxSummaryView.Checked;
            currentSettings.CommonSettings.Reliability = reliabilityControl1.Reliability;
            if (e.PropertyName == "ResidualNoise")
            {
                // Casts every panel child without a type check, so the panel must hold only
                // FrequencyItem rows.
                foreach (object control in flowLayoutPanelFrequency.Controls)
                {
                    ((FrequencyItem)control).ResidualNoiseEnabled = checkBoxResidualNoise.Checked;
                }
            }
            // A change in one frequency row is copied to every other selected row. The sender must
            // be a FrequencyItem here.
            if (e.PropertyName == "Frequency")
            {
                Frequency f = ((FrequencyItem) sender).Frequency;
                foreach (object control in flowLayoutPanelFrequency.Controls)
                {
                    // The sender and any unselected rows are left unchanged. For example, with
                    // rows A, B and C all selected, an edit on B is copied to A and C.
                    if (control is FrequencyItem && control != sender && ((FrequencyItem)control).Selected)
                    {
                        ((FrequencyItem)control).SetValues(f, true);
                    }
                }
            }
            if (e.PropertyName == "RunInLoops")
            {
                // RunInLoops is written only when that box changes; the other fields above are
                // rewritten on every change.
                currentSettings.CommonSettings.RunInLoops = checkBoxRunInLoops.Checked;
            }
            // Counts rows marked mandatory. Like the residual-noise loop, this casts every panel
            // child to FrequencyItem.
            int count = 0;
            foreach (object control in flowLayoutPanelFrequency.Controls)
            {
                if (((FrequencyItem)control).IsMandatory)
                {
                    count++;
                }
            }
            if (count > 0)
            {
                count--;
            }
            // Minimum is the number of mandatory items minus one, e.g. 3 mandatory gives 2; none
            // gives 0. If the new Minimum is above Value, NumericUpDown raises Value, which fires
            // ValueChanged and re-enters this method.
            numericUpDownNumberOfPasses.Minimum = count;
            // The row or control that caused the change is not passed on; listeners always receive
            // this control as sender.
            if (PropertyChanged != null) { PropertyChanged(this, e); }
        }

        /// <summary>
        /// Removes the frequency.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        public void RemoveFrequency(Frequency frequency)
        {
            // The frequency must still be in the settings list; IndexOf returns -1 otherwise, and
            // RemoveAt then throws. Lowering Maximum also clamps Value.
            flowLayoutPanelFrequency.Controls.RemoveAt(currentSettings.CommonSettings.Frequencies.IndexOf(frequency));
            // Keeps the counter's upper bound equal to the row count. For example, removing one of
            // 6 rows sets Maximum to 5.
            numericUpDownNumberOfPasses.Maximum = flowLayoutPanelFrequency.Controls.Count;
        }

        /// <summary>
        /// Adds the frequency.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        public void AddFrequency(Frequency frequency)
        {
            // Rows added here are always DPGram rows, whatever test type currentSettings holds.
            FrequencyItem item = new FrequencyItem(frequency, TestType.DPGram);
            // Edits on the new row flow into OnHasChanged, like rows built by SetValues.
            item.PropertyChanged += OnHasChanged;
            // Reads the stored stop condition, which OnHasChanged keeps in step with the
            // residual-noise box.
            item.ResidualNoiseEnabled = (currentSettings.CommonSettings.StopCondition & StopCondition.ResidualNoiseCondition) != 0;
            // Add appends the row at the end; the next statement moves it into place.
            flowLayoutPanelFrequency.Controls.Add(item);
            // Places the new row at the frequency's index in the sorted settings list, so the
            // frequency must already be in that list.
            flowLayoutPanelFrequency.Controls.SetChildIndex(item, currentSettings.CommonSettings.Frequencies.IndexOf(frequency));
            // Maximum is raised before Value is assigned, so the assignment below stays within
            // range.
            numericUpDownNumberOfPasses.Maximum = flowLayoutPanelFrequency.Controls.Count;
            // A new frequency resets the required passes to all frequencies.
            numericUpDownNumberOfPasses.Value = numericUpDownNumberOfPasses.Maximum;
        }

        /// <summary>
        /// Set the current settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="issessionprotocol">if set to <c>true</c> [issessionprotocol].</param>
        public void SetValues(TestSettings settings, bool issessionprotocol)
        {
            // Keeps every handler this method triggers from raising PropertyChanged or writing to
            // currentSettings until loading ends.
            initializing = true;
            // Paired with the ResumeLayout and PerformLayout calls at the end of this method.
            SuspendLayout();

            // Cleared while initializing is true, so its handler returns without touching rows
            // that are about to be replaced.
            checkBoxSelectAll.Checked = false;
            // Must be set before the checkboxes below change, because
            // CheckBoxDPFound_CheckedChanged reads currentSettings.
            currentSettings = settings;

            // The reliability page loads from the same CommonSettings; any change it reports
            // reaches OnHasChanged and is dropped during loading.
            reliabilityControl1.SetValues(currentSettings.CommonSettings);
            // These assignments still run their handlers. CheckBoxDPFound_CheckedChanged sets
            // pass/refer availability from the test type even while loading.
            checkBoxDPFound.Checked = (settings.CommonSettings.StopCondition & StopCondition.DpCondition) != 0;
            checkBoxResidualNoise.Checked = (settings.CommonSettings.StopCondition & StopCondition.ResidualNoiseCondition) != 0;
            // Both branches set the same visibility. Outside a session protocol, pass/refer is
            // restored only for DPGram.
            if (issessionprotocol)  // Setting for human test on Patient Dpgram
            {
                // Because initializing is true, checking the box here does not show the
                // disclaimer.
                checkBoxPassRefer.Checked = settings.CommonSettings.EnablePassRefer;
                label2.Visible = numericUpDownNumberOfPasses.Visible = checkBoxPassRefer.Visible = settings.CommonSettings.TestType == TestType.DPGram;
            }
            else  // Setting for Equipment test on DP Configration
            {
                checkBoxPassRefer.Checked = settings.CommonSettings.EnablePassRefer && settings.CommonSettings.TestType == TestType.DPGram;
                label2.Visible = numericUpDownNumberOfPasses.Visible = checkBoxPassRefer.Visible = settings.CommonSettings.TestType == TestType.DPGram;
            }
            // Its handler resets both sliders. The slider assignments further down replace those
            // positions with the stored limits, so this line must stay before them.
            checkBoxRunInLoops.Checked = settings.CommonSettings.RunInLoops;
            // Summary view is restored only together with single view; dual view turns it off and
            // disables it.
            if (settings.CommonSettings.SingleView)
            {
                radioButtonSingleView.Checked = true;
                checkBoxSummaryView.Enabled = true;
                checkBoxSummaryView.Checked = settings.CommonSettings.SummaryView;
            }
            else
            {
                radioButtonDualView.Checked = true;
                checkBoxSummaryView.Checked = false;
                checkBoxSummaryView.Enabled = false;
            }
            // Checking a graph box can switch to the advanced view through its handler. The stored
            // view choice is applied after this, and radioButtonBasicView_CheckedChanged can then
            // clear graph boxes that the basic view does not allow.
            checkBoxProbeCheck.Checked = currentSettings.CommonSettings.ProbeCheckVisible;
            checkBoxResponse.Checked = currentSettings.CommonSettings.ResponseVisible;
            // TestType.Types hides the basic and advanced view choices.
            if (settings.CommonSettings.TestType == TestType.Types)
            {
                radioButtonBasicView.Visible = false;
                radioButtonAdvancedView.Visible = false;
            }
            if (settings.CommonSettings.AdvancedView)
            {
                radioButtonAdvancedView.Checked = true;
            }
            else
            {
                radioButtonBasicView.Checked = true;
            }
            // The clamp works like this: a stored 3600 s gives 60 + 118 = 178, which is cut to
            // 148, and CalcTimeout reads 148 back as 30 minutes.
            if (settings.CommonSettings.RunInLoops)
            {
                // A stored MaxTestTime of 0 maps to slider 149, shown as unlimited. Below 120 s the
                // seconds are the slider position; otherwise whole minutes plus 118, as in CalcTimeout.
                sliderMaxTestTime.Value = settings.CommonSettings.MaxTestTime == 0 ? 149 : settings.CommonSettings.MaxTestTime < 120 ? settings.CommonSettings.MaxTestTime : Math.Min(settings.CommonSettings.MaxTestTime / 60 + 118, 148);
                // With looping on, the point slider sits at unlimited, as
                // checkBoxRunInLoops_CheckStateChanged also sets it.
                sliderMaxPointTestTime.Value = 61;
            }
            else
            {
                // Without looping, the total slider sits at unlimited, which matches
                // checkBoxRunInLoops_CheckStateChanged.
                sliderMaxTestTime.Value = 149;
                // A stored point time of 0 maps to slider 61, shown as unlimited.
                sliderMaxPointTestTime.Value = settings.CommonSettings.MaxPointTestTime == 0 ? 61 : settings.CommonSettings.MaxPointTestTime;
            }
            // Labels are refreshed here directly, because OnHasChanged, which updates them after
            // an edit, returns early while loading.
            SetPointTimeValue();
            // The test time label is built from the stored seconds, not from the slider. The
            // returned TimeSet goes only to SetTimeValue, so its minutes-plus-120 Value is not
            // read here.
            TimeSet time = SecondsToTimeSet(settings.CommonSettings.MaxTestTime);
            SetTimeValue(time);
            flowLayoutPanelFrequency.SuspendLayout();
            if (flowLayoutPanelFrequency.Controls.Count > 0)
            {
                // Old rows are unsubscribed and disposed before Clear, so they no longer call
                // OnHasChanged.
                foreach (object control in flowLayoutPanelFrequency.Controls)
                {
                    ((FrequencyItem)control).PropertyChanged -= OnHasChanged;
                    ((FrequencyItem)control).Dispose();
                }
            }
            flowLayoutPanelFrequency.Controls.Clear();
            // Sorts the settings list in place. The panel rows follow this order, and
            // RemoveFrequency and AddFrequency rely on it for their indexes.
            settings.CommonSettings.Frequencies.Sort();
            // Rows are collected first and added in one AddRange call while the panel's layout is
            // suspended.
            List<FrequencyItem> controls = new List<FrequencyItem>();
            if (settings.CommonSettings.TestType == TestType.DPGram)
            {
                labelRequiredForPass.Visible = true;
                foreach (Frequency f in settings.CommonSettings.Frequencies)
                {
                    FrequencyItem item = new FrequencyItem(f, TestType.DPGram);
                    item.PropertyChanged += OnHasChanged;
                    controls.Add(item);
                    // Each row's ResidualNoiseEnabled follows the stored stop condition, as in
                    // AddFrequency.
                    item.ResidualNoiseEnabled = (settings.CommonSettings.StopCondition & StopCondition.ResidualNoiseCondition) != 0;
                }
                // One row per frequency, so 6 frequencies give a Maximum of 6.
                numericUpDownNumberOfPasses.Maximum = settings.CommonSettings.Frequencies.Count;
                // For example, a stored MinPasses of 8 with 6 frequencies gives 6, and a stored 0
                // with Minimum 2 gives 2.
                numericUpDownNumberOfPasses.Value = Math.Max(numericUpDownNumberOfPasses.Minimum, Math.Min(numericUpDownNumberOfPasses.Maximum, settings.CommonSettings.MinPasses));
            }
            else
            {
                // Other test types show no required-for-pass column header.
                labelRequiredForPass.Visible = false;
                // Other test types show one row built from CommonSettings.Frequency.
                FrequencyItem item = new FrequencyItem(settings.CommonSettings.Frequency, TestType.Types);
                item.PropertyChanged += OnHasChanged;
                controls.Add(item);
                item.ResidualNoiseEnabled = (settings.CommonSettings.StopCondition & StopCondition.ResidualNoiseCondition) != 0;
            }
            flowLayoutPanelFrequency.Controls.AddRange(controls.ToArray());
            flowLayoutPanelFrequency.ResumeLayout(false);
            // Lays out the new rows once, after all of them have been added.
            flowLayoutPanelFrequency.PerformLayout();
            // Clamps the stored MinPasses into the current Minimum to Maximum range of the
            // control.
            numericUpDownNumberOfPasses.Value = settings.CommonSettings.MinPasses > numericUpDownNumberOfPasses.Maximum ? numericUpDownNumberOfPasses.Maximum : settings.CommonSettings.MinPasses < numericUpDownNumberOfPasses.Minimum ? numericUpDownNumberOfPasses.Minimum : settings.CommonSettings.MinPasses;
            ResumeLayout(false);
            PerformLayout();
            // From here on, triggered handlers report changes and write into currentSettings
            // again.
            initializing = false;
        }

        /// <summary>
        /// Sets the frequency.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        public void SetFrequency(Frequency frequency)
        {
            // Only acts in single-row mode; with several rows, the call is ignored.
            if (flowLayoutPanelFrequency.Controls.Count == 1)
            {
                ((FrequencyItem)flowLayoutPanelFrequency.Controls[0]).SetValues(frequency);
            }
        }

        /// <summary>
        /// Sets the check box state.
        /// </summary>
        private void SetCheckBoxState()
        {
            if (initializing) { return; }
            // The CheckState assignments below raise checkBoxSelectAll_CheckStateChanged, which
            // returns at once while this flag is up, so the rows' Selected values are not
            // rewritten.
            initializing = true;
            // An empty panel leaves both flags true and shows the box as checked.
            bool selectedall = true;
            bool notselectedall = true;
            // Only FrequencyItem children are counted. For example, 3 rows with only the first
            // selected clear both flags and give Indeterminate.
            foreach (object obj in flowLayoutPanelFrequency.Controls)
            {
                if (obj is FrequencyItem)
                {
                    if (((FrequencyItem)obj).Selected)
                    {
                        notselectedall = false;
                    }
                    else
                    {
                        selectedall = false;
                    }
                }
            }
            if (selectedall)
            {
                checkBoxSelectAll.CheckState = CheckState.Checked;
            }
            else if (notselectedall)
            {
                checkBoxSelectAll.CheckState = CheckState.Unchecked;
            }
            else
            {
                checkBoxSelectAll.CheckState = CheckState.Indeterminate;
            }
            initializing = false;
        }
        
        /// <summary>
        /// Converts the seconds to timeSet.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        /// <returns></returns>
        private TimeSet SecondsToTimeSet(int seconds) {
            // Here Value is minutes plus 120, e.g. 300 s gives DisplayValue 5 and Value 125.
            // Integer division drops the remainder, so 150 s shows as 2 minutes. Zero or negative
            // seconds means unlimited.
            TimeSet set;
            // For example, 120 s gives DisplayValue 2 and Value 122, and 45 s gives 45 for both
            // with Seconds set.
            if (seconds >= 120)
            {
                set.DisplayValue = seconds / 60;
                set.Value = set.DisplayValue + 120;
                set.Seconds = false;
                set.Unlimited = false;
            }
            else if (seconds < 120 && seconds > 0)
            {
                set.DisplayValue = set.Value = seconds;
                set.Seconds = true;
                set.Unlimited = false;
            }
            else
            {
                set.DisplayValue = set.Value = 0;
                set.Seconds = false;
                set.Unlimited = true;
            }
            // Also writes the test time label, as a side effect of the conversion.
            SetTimeValue(set);
            return set;
        }

        /// <summary>
        /// SetPointTimeValue x value
        /// </summary>
        private void SetPointTimeValue() {
            // 61 is the slider maximum and is shown as unlimited.
            if (sliderMaxPointTestTime.Value < 61) {
                // For example, position 30 gives 30, a space and the Seconds string.
                labelMaxPointTimeValue.Text = sliderMaxPointTestTime.Value.ToString() + " " + ZALNERO.DPOAE.DPCommon.Properties.Resources.Seconds;
            }
            else {
                labelMaxPointTimeValue.Text = " " + ZALNERO.DPOAE.DPCommon.Properties.Resources.Unlimited;
            }
        }

        /// <summary>
        /// Sets the time value.
        /// </summary>
        /// <param name="time">The time sec.</param>
        private void SetTimeValue(TimeSet time) {
            // Seconds is tested first, then Unlimited; a TimeSet with both flags false is shown in
            // minutes.
            if (time.Seconds) {
                labelMaxTestTimeValue.Text = time.DisplayValue.ToString() + " " + ZALNERO.DPOAE.DPCommon.Properties.Resources.Seconds;
            }
            else if (!time.Unlimited) {
                labelMaxTestTimeValue.Text = time.DisplayValue.ToString() + " " + ZALNERO.DPOAE.DPCommon.Properties.Resources.Minutes;
            }
            else {
                labelMaxTestTimeValue.Text = " " + ZALNERO.DPOAE.DPCommon.Properties.Resources.Unlimited; 
            }
        }

        /// <summary>
        /// Calculates the timeset from the max test time slider.
        /// </summary>
        /// <returns></returns>
        private TimeSet CalcTimeout() {
            // Slider 1 to 119 is seconds. Slider 120 to 148 is minutes, slider minus 118: 120
            // gives 2 minutes (120 s), 125 gives 7 minutes (420 s), 148 gives 30 minutes. 149, the
            // maximum, is unlimited with Value 0.
            TimeSet set;
            // The greater-than-zero tests send 0 and negative positions to the unlimited branch.
            if (sliderMaxTestTime.Value < 120 && sliderMaxTestTime.Value > 0) {
                set.Value = set.DisplayValue = sliderMaxTestTime.Value;
                set.Seconds = true;
                set.Unlimited = false;
            }
            else if (sliderMaxTestTime.Value < 149 && sliderMaxTestTime.Value > 0) {
                // Slider minus 119 plus 1 equals slider minus 118, the reverse of the plus 118
                // that SetValues applies.
                set.DisplayValue = sliderMaxTestTime.Value - 119 + 1;
                // Converted to seconds for storage; for example, 148 gives 30 minutes, stored as
                // 1800 s.
                set.Value = (sliderMaxTestTime.Value - 119 + 1) * 60;
                set.Seconds = false;
                set.Unlimited = false;
            }
            else {
                set.DisplayValue = set.Value = 0;
                set.Seconds = false;
                set.Unlimited = true;
            }
            // Keeps the test time label in step with each slider read.
            SetTimeValue(set);
            return set;
        }

        #region Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components holds contextMenuStrip1, which InitializeComponent created with it;
            // base.Dispose disposes the child controls.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonDPSettingsControl));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.tabControl1 = new ZALNERO.Common.UI.TabControl();
            this.tabPageStopCriteria = new ZALNERO.Common.UI.TabPage();
            this.checkBoxRunInLoops = new ZALNERO.Common.UI.CheckBox();
            this.labelMaxPointTimeValue = new ZALNERO.Common.UI.Label();
            this.labelMaxPointTime = new ZALNERO.Common.UI.Label();
            this.sliderMaxPointTestTime = new ZALNERO.Common.UI.Slider();
            this.checkBoxResidualNoise = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxDPFound = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxPassRefer = new ZALNERO.Common.UI.CheckBox();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.numericUpDownNumberOfPasses = new System.Windows.Forms.NumericUpDown();
            this.labelMaxTestTimeValue = new ZALNERO.Common.UI.Label();
            this.sliderMaxTestTime = new ZALNERO.Common.UI.Slider();
            this.labelMaxTestTime = new ZALNERO.Common.UI.Label();
            this.tabPage2 = new ZALNERO.Common.UI.TabPage();
            this.checkBoxSelectAll = new ZALNERO.Common.UI.CheckBox();
            this.labelRequiredForPass = new ZALNERO.Common.UI.Label();
            this.label6 = new ZALNERO.Common.UI.Label();
            this.label5 = new ZALNERO.Common.UI.Label();
            this.labelSNR = new ZALNERO.Common.UI.Label();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.flowLayoutPanelFrequency = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPageDPReliability = new ZALNERO.Common.UI.TabPage();
            this.reliabilityControl1 = new ZALNERO.DPOAE.DPSettingsUI.ReliabilityControl();
            this.tabPage4 = new ZALNERO.Common.UI.TabPage();
            this.groupBox3 = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxSummaryView = new ZALNERO.Common.UI.CheckBox();
            this.radioButtonSingleView = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonDualView = new ZALNERO.Common.UI.RadioButton();
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            this.radioButtonBasicView = new ZALNERO.Common.UI.RadioButton();
            this.checkBoxResponse = new ZALNERO.Common.UI.CheckBox();
            this.radioButtonAdvancedView = new ZALNERO.Common.UI.RadioButton();
            this.checkBoxProbeCheck = new ZALNERO.Common.UI.CheckBox();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageStopCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfPasses)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPageDPReliability.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.Flat;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageStopCriteria);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPageDPReliability);
            this.tabControl1.Controls.Add(this.tabPage4);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageStopCriteria
            // 
            this.tabPageStopCriteria.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPageStopCriteria.Controls.Add(this.checkBoxRunInLoops);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxPointTimeValue);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxPointTime);
            this.tabPageStopCriteria.Controls.Add(this.sliderMaxPointTestTime);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxResidualNoise);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxDPFound);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxPassRefer);
            this.tabPageStopCriteria.Controls.Add(this.label2);
            this.tabPageStopCriteria.Controls.Add(this.numericUpDownNumberOfPasses);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestTimeValue);
            this.tabPageStopCriteria.Controls.Add(this.sliderMaxTestTime);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestTime);
            resources.ApplyResources(this.tabPageStopCriteria, "tabPageStopCriteria");
            this.tabPageStopCriteria.Name = "tabPageStopCriteria";
            // 
            // checkBoxRunInLoops
            // 
            resources.ApplyResources(this.checkBoxRunInLoops, "checkBoxRunInLoops");
            this.checkBoxRunInLoops.Checked = true;
            this.checkBoxRunInLoops.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRunInLoops.ForeColor = System.Drawing.Color.White;
            this.checkBoxRunInLoops.Name = "checkBoxRunInLoops";
            this.checkBoxRunInLoops.UseVisualStyleBackColor = true;
            this.checkBoxRunInLoops.CheckStateChanged += new System.EventHandler(this.checkBoxRunInLoops_CheckStateChanged);
            // 
            // labelMaxPointTimeValue
            // 
            resources.ApplyResources(this.labelMaxPointTimeValue, "labelMaxPointTimeValue");
            this.labelMaxPointTimeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxPointTimeValue.BorderWidth = 1F;
            this.labelMaxPointTimeValue.Name = "labelMaxPointTimeValue";
            this.labelMaxPointTimeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMaxPointTimeValue.SubIndicatorItem01 = true;
            this.labelMaxPointTimeValue.SubText = "";
            this.labelMaxPointTimeValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelMaxPointTime
            // 
            this.labelMaxPointTime.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxPointTime.BorderWidth = 1F;
            resources.ApplyResources(this.labelMaxPointTime, "labelMaxPointTime");
            this.labelMaxPointTime.Name = "labelMaxPointTime";
            this.labelMaxPointTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMaxPointTime.SubIndicatorItem01 = true;
            this.labelMaxPointTime.SubText = "";
            this.labelMaxPointTime.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderMaxPointTestTime
            // 
            this.sliderMaxPointTestTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderMaxPointTestTime, "sliderMaxPointTestTime");
            this.sliderMaxPointTestTime.ForeColor = System.Drawing.Color.White;
            this.sliderMaxPointTestTime.Maximum = 61;
            this.sliderMaxPointTestTime.Minimum = 1;
            this.sliderMaxPointTestTime.Name = "sliderMaxPointTestTime";
            this.sliderMaxPointTestTime.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.TimerB;
            this.sliderMaxPointTestTime.TabStop = true;
            this.sliderMaxPointTestTime.Value = 30;
            this.sliderMaxPointTestTime.ValueChanged += new System.EventHandler(this.sliderMaxPointTestTime_ValueChanged);
            // 
            // checkBoxResidualNoise
            // 
            resources.ApplyResources(this.checkBoxResidualNoise, "checkBoxResidualNoise");
            this.checkBoxResidualNoise.ForeColor = System.Drawing.Color.White;
            this.checkBoxResidualNoise.Name = "checkBoxResidualNoise";
            this.checkBoxResidualNoise.UseVisualStyleBackColor = true;
            this.checkBoxResidualNoise.CheckedChanged += new System.EventHandler(this.checkBoxResidualNoise_CheckedChanged);
            // 
            // checkBoxDPFound
            // 
            resources.ApplyResources(this.checkBoxDPFound, "checkBoxDPFound");
            this.checkBoxDPFound.Checked = true;
            this.checkBoxDPFound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDPFound.ForeColor = System.Drawing.Color.White;
            this.checkBoxDPFound.Name = "checkBoxDPFound";
            this.checkBoxDPFound.UseVisualStyleBackColor = true;
            this.checkBoxDPFound.CheckStateChanged += new System.EventHandler(this.CheckBoxDPFound_CheckedChanged);
            // 
            // checkBoxPassRefer
            // 
            resources.ApplyResources(this.checkBoxPassRefer, "checkBoxPassRefer");
            this.checkBoxPassRefer.ForeColor = System.Drawing.Color.White;
            this.checkBoxPassRefer.Name = "checkBoxPassRefer";
            this.checkBoxPassRefer.UseVisualStyleBackColor = true;
            this.checkBoxPassRefer.CheckedChanged += new System.EventHandler(this.checkBoxPassRefer_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.AutoEllipsis = true;
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // numericUpDownNumberOfPasses
            // 
            resources.ApplyResources(this.numericUpDownNumberOfPasses, "numericUpDownNumberOfPasses");
            this.numericUpDownNumberOfPasses.Name = "numericUpDownNumberOfPasses";
            this.numericUpDownNumberOfPasses.ReadOnly = true;
            this.numericUpDownNumberOfPasses.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumberOfPasses.ValueChanged += new System.EventHandler(this.numericUpDownNumberOfPasses_ValueChanged);
            // 
            // labelMaxTestTimeValue
            // 
            resources.ApplyResources(this.labelMaxTestTimeValue, "labelMaxTestTimeValue");
            this.labelMaxTestTimeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxTestTimeValue.BorderWidth = 1F;
            this.labelMaxTestTimeValue.Name = "labelMaxTestTimeValue";
            this.labelMaxTestTimeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMaxTestTimeValue.SubIndicatorItem01 = true;
            this.labelMaxTestTimeValue.SubText = "";
            this.labelMaxTestTimeValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderMaxTestTime
            // 
            this.sliderMaxTestTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderMaxTestTime, "sliderMaxTestTime");
            this.sliderMaxTestTime.ForeColor = System.Drawing.Color.White;
            this.sliderMaxTestTime.Maximum = 149;
            this.sliderMaxTestTime.Minimum = 1;
            this.sliderMaxTestTime.Name = "sliderMaxTestTime";
            this.sliderMaxTestTime.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.TimerB;
            this.sliderMaxTestTime.TabStop = true;
            this.sliderMaxTestTime.Value = 30;
            this.sliderMaxTestTime.ValueChanged += new System.EventHandler(this.sliderMaxTestTime_ValueChanged);
            // 
            // labelMaxTestTime
            // 
            this.labelMaxTestTime.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxTestTime.BorderWidth = 1F;
            resources.ApplyResources(this.labelMaxTestTime, "labelMaxTestTime");
            this.labelMaxTestTime.Name = "labelMaxTestTime";
            this.labelMaxTestTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMaxTestTime.SubIndicatorItem01 = true;
            this.labelMaxTestTime.SubText = "";
            this.labelMaxTestTime.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPage2.Controls.Add(this.checkBoxSelectAll);
            this.tabPage2.Controls.Add(this.labelRequiredForPass);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.labelSNR);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.flowLayoutPanelFrequency);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            // 
            // checkBoxSelectAll
            // 
            resources.ApplyResources(this.checkBoxSelectAll, "checkBoxSelectAll");
            this.checkBoxSelectAll.ForeColor = System.Drawing.Color.White;
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.ThreeState = true;
            this.checkBoxSelectAll.UseVisualStyleBackColor = true;
            this.checkBoxSelectAll.CheckStateChanged += new System.EventHandler(this.checkBoxSelectAll_CheckStateChanged);
            // 
            // labelRequiredForPass
            // 
            this.labelRequiredForPass.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRequiredForPass.BorderWidth = 1F;
            resources.ApplyResources(this.labelRequiredForPass, "labelRequiredForPass");
            this.labelRequiredForPass.Name = "labelRequiredForPass";
            this.labelRequiredForPass.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRequiredForPass.SubIndicatorItem01 = true;
            this.labelRequiredForPass.SubText = "";
            this.labelRequiredForPass.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label6
            // 
            this.label6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label6.BorderWidth = 1F;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label6.SubIndicatorItem01 = true;
            this.label6.SubText = "";
            this.label6.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label5
            // 
            this.label5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.BorderWidth = 1F;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.SubIndicatorItem01 = true;
            this.label5.SubText = "";
            this.label5.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelSNR
            // 
            resources.ApplyResources(this.labelSNR, "labelSNR");
            this.labelSNR.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSNR.BorderWidth = 1F;
            this.labelSNR.Name = "labelSNR";
            this.labelSNR.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSNR.SubIndicatorItem01 = true;
            this.labelSNR.SubText = "";
            this.labelSNR.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.SubIndicatorItem01 = true;
            this.label3.SubText = "";
            this.label3.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // flowLayoutPanelFrequency
            // 
            resources.ApplyResources(this.flowLayoutPanelFrequency, "flowLayoutPanelFrequency");
            this.flowLayoutPanelFrequency.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.flowLayoutPanelFrequency.Name = "flowLayoutPanelFrequency";
            // 
            // tabPageDPReliability
            // 
            this.tabPageDPReliability.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPageDPReliability.Controls.Add(this.reliabilityControl1);
            resources.ApplyResources(this.tabPageDPReliability, "tabPageDPReliability");
            this.tabPageDPReliability.Name = "tabPageDPReliability";
            // 
            // reliabilityControl1
            // 
            this.reliabilityControl1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.reliabilityControl1, "reliabilityControl1");
            this.reliabilityControl1.IsDirty = false;
            this.reliabilityControl1.Name = "reliabilityControl1";
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPage4.Controls.Add(this.groupBox3);
            this.tabPage4.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZALNERO.Common.UI.Wrap.Flat;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.checkBoxSummaryView);
            this.groupBox3.Controls.Add(this.radioButtonSingleView);
            this.groupBox3.Controls.Add(this.radioButtonDualView);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.FormProtocol;
            this.groupBox3.TabStop = false;
            // 
            // checkBoxSummaryView
            // 
            resources.ApplyResources(this.checkBoxSummaryView, "checkBoxSummaryView");
            this.checkBoxSummaryView.ForeColor = System.Drawing.Color.White;
            this.checkBoxSummaryView.Name = "checkBoxSummaryView";
            this.checkBoxSummaryView.UseVisualStyleBackColor = false;
            this.checkBoxSummaryView.CheckedChanged += new System.EventHandler(this.checkBoxSummaryView_CheckedChanged);
            // 
            // radioButtonSingleView
            // 
            resources.ApplyResources(this.radioButtonSingleView, "radioButtonSingleView");
            this.radioButtonSingleView.ForeColor = System.Drawing.Color.White;
            this.radioButtonSingleView.Name = "radioButtonSingleView";
            this.radioButtonSingleView.UseVisualStyleBackColor = true;
            // 
            // radioButtonDualView
            // 
            resources.ApplyResources(this.radioButtonDualView, "radioButtonDualView");
            this.radioButtonDualView.Checked = true;
            this.radioButtonDualView.ForeColor = System.Drawing.Color.White;
            this.radioButtonDualView.Name = "radioButtonDualView";
            this.radioButtonDualView.TabStop = true;
            this.radioButtonDualView.UseVisualStyleBackColor = true;
            this.radioButtonDualView.CheckedChanged += new System.EventHandler(this.radioButtonSingleView_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.Flat;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.radioButtonBasicView);
            this.groupBox2.Controls.Add(this.checkBoxResponse);
            this.groupBox2.Controls.Add(this.radioButtonAdvancedView);
            this.groupBox2.Controls.Add(this.checkBoxProbeCheck);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.FormProtocol;
            this.groupBox2.TabStop = false;
            // 
            // radioButtonBasicView
            // 
            resources.ApplyResources(this.radioButtonBasicView, "radioButtonBasicView");
            this.radioButtonBasicView.ForeColor = System.Drawing.Color.White;
            this.radioButtonBasicView.Name = "radioButtonBasicView";
            this.radioButtonBasicView.UseVisualStyleBackColor = true;
            this.radioButtonBasicView.CheckedChanged += new System.EventHandler(this.radioButtonBasicView_CheckedChanged);
            // 
            // checkBoxResponse
            // 
            resources.ApplyResources(this.checkBoxResponse, "checkBoxResponse");
            this.checkBoxResponse.Checked = true;
            this.checkBoxResponse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxResponse.ForeColor = System.Drawing.Color.White;
            this.checkBoxResponse.Name = "checkBoxResponse";
            this.checkBoxResponse.UseVisualStyleBackColor = false;
            this.checkBoxResponse.CheckedChanged += new System.EventHandler(this.checkBoxProbeCheck_CheckedChanged);
            // 
            // radioButtonAdvancedView
            // 
            resources.ApplyResources(this.radioButtonAdvancedView, "radioButtonAdvancedView");
            this.radioButtonAdvancedView.Checked = true;
            this.radioButtonAdvancedView.ForeColor = System.Drawing.Color.White;
            this.radioButtonAdvancedView.Name = "radioButtonAdvancedView";
            this.radioButtonAdvancedView.TabStop = true;
            this.radioButtonAdvancedView.UseVisualStyleBackColor = true;
            // 
            // checkBoxProbeCheck
            // 
            resources.ApplyResources(this.checkBoxProbeCheck, "checkBoxProbeCheck");
            this.checkBoxProbeCheck.Checked = true;
            this.checkBoxProbeCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxProbeCheck.ForeColor = System.Drawing.Color.White;
            this.checkBoxProbeCheck.Name = "checkBoxProbeCheck";
            this.checkBoxProbeCheck.UseVisualStyleBackColor = false;
            this.checkBoxProbeCheck.CheckedChanged += new System.EventHandler(this.checkBoxProbeCheck_CheckedChanged);
            // 
            // CommonDPSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.groupBox1);
            this.Name = "CommonDPSettingsControl";
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageStopCriteria.ResumeLayout(false);
            this.tabPageStopCriteria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfPasses)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPageDPReliability.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.GroupBox groupBox1;
        private ZALNERO.Common.UI.TabControl tabControl1;
        /// <summary>
        /// EnableControls compares its Name as a string, so renaming it changes which page stays
        /// enabled.
        /// </summary>
        private ZALNERO.Common.UI.TabPage tabPage2;
        private ZALNERO.Common.UI.TabPage tabPageStopCriteria;
        private ZALNERO.Common.UI.Label labelMaxTestTime;
        private ZALNERO.Common.UI.Label labelMaxTestTimeValue;
        /// <summary>
        /// Set to the range 1 to 149 in InitializeComponent; CalcTimeout decodes the positions.
        /// </summary>
        private ZALNERO.Common.UI.Slider sliderMaxTestTime;
        private ZALNERO.Common.UI.TabPage tabPage4;
        private ZALNERO.Common.UI.CheckBox checkBoxPassRefer;
        private ZALNERO.Common.UI.Label label2;
        /// <summary>
        /// AddFrequency, RemoveFrequency, SetValues and OnHasChanged keep its bounds. ReadOnly
        /// blocks typing, so only the spin buttons and code change it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownNumberOfPasses;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private ZALNERO.Common.UI.CheckBox checkBoxResidualNoise;
        private ZALNERO.Common.UI.CheckBox checkBoxDPFound;
        /// <summary>
        /// Carries radioButtonSingleView_CheckedChanged for the pair; radioButtonSingleView has no
        /// handler of its own.
        /// </summary>
        private ZALNERO.Common.UI.RadioButton radioButtonDualView;
        private ZALNERO.Common.UI.RadioButton radioButtonSingleView;
        /// <summary>
        /// Holds the FrequencyItem rows in the order of the sorted frequency list in the settings;
        /// several methods cast every child to FrequencyItem.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFrequency;
        private ZALNERO.Common.UI.Label labelRequiredForPass;
        private ZALNERO.Common.UI.Label label6;
        private ZALNERO.Common.UI.Label label5;
        private ZALNERO.Common.UI.Label labelSNR;
        private ZALNERO.Common.UI.Label label3;
        private ZALNERO.Common.UI.Label label1;
        /// <summary>
        /// Set to the range 1 to 61 in InitializeComponent, with 61 meaning unlimited.
        /// </summary>
        private ZALNERO.Common.UI.Slider sliderMaxPointTestTime;
        private ZALNERO.Common.UI.Label labelMaxPointTimeValue;
        private ZALNERO.Common.UI.Label labelMaxPointTime;
        /// <summary>
        /// ThreeState, so it can show Indeterminate when only some rows are selected.
        /// </summary>
        private ZALNERO.Common.UI.CheckBox checkBoxSelectAll;
        private ZALNERO.Common.UI.GroupBox groupBox2;
        private ZALNERO.Common.UI.GroupBox groupBox3;
        private ZALNERO.Common.UI.RadioButton radioButtonBasicView;
        private ZALNERO.Common.UI.RadioButton radioButtonAdvancedView;
        private ZALNERO.Common.UI.TabPage tabPageDPReliability;
        /// <summary>
        /// The constructor routes its PropertyChanged to OnHasChanged.
        /// </summary>
        private ReliabilityControl reliabilityControl1;
        /// <summary>
        /// Checked in InitializeComponent before its handler is attached, so that initial value
        /// raises no change.
        /// </summary>
        private ZALNERO.Common.UI.CheckBox checkBoxRunInLoops;
        private ZALNERO.Common.UI.CheckBox checkBoxSummaryView;
        /// <summary>
        /// Shares checkBoxProbeCheck_CheckedChanged with checkBoxProbeCheck.
        /// </summary>
        private ZALNERO.Common.UI.CheckBox checkBoxResponse;
        private ZALNERO.Common.UI.CheckBox checkBoxProbeCheck;
        #endregion
    }
}
