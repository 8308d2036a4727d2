/*
 * Edits a normative box: minimum and maximum pressure and volume bounds, plus whether the box is
 * shown. SetNormativeBoxSettings loads a NormativeBoxSettings object into four scroll bars and a
 * check box, and Save writes the current control values back into that same object. The volume
 * bars hold tenths as integers, while the settings hold doubles. Each ValueChanged handler
 * rewrites its label and pushes the paired bar so that min never ends above max. Listeners are
 * told of changes through TestPropertyChangedEvent, but only after the first load has finished.
 */
using System;

using ZALNERO.Common.UI;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Logic;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class NormativeBoxControl : IaUserControl
    {
        /// <summary>
        /// Defaults to the value that gives the volume bars a maximum of 50, which matches the
        /// designer's starting range.
        /// </summary>
        private WBTSingleTympFrequency wbtprobeToneFrequency = WBTSingleTympFrequency.SingleTympFrequencyTymp226;

        /// <summary>
        /// Held by reference: Save mutates this instance and returns it. It stays null until
        /// SetNormativeBoxSettings is given a non-null object.
        /// </summary>
        private NormativeBoxSettings normativeBoxSettings;

        /// <summary>
        /// Stays false until SetupUserInterface completes, so PropertyChanged stays silent while
        /// the loaded values are being assigned.
        /// </summary>
        private bool doneInitializing;

        public event EventHandler TestPropertyChangedEvent;

        public NormativeBoxControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, since the labels must already exist. The value
            // handlers later replace the label text with a "name = value unit" form.
            UpdateResources();
        }

        private void UpdateResources()
        {
            groupBoxNormativeBox.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsHeader;
            checkBoxShowNormativeBox.Text = global::ImpCommon.Properties.Resources.StringShowNormData;
            labelNormativeMinPressure.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMinPressure;
            labelNormativeMinVolume.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMinVolume;
            labelNormativeMaxPressure.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMaxPressure;
            labelNormativeMaxVolume.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMaxVolume;
        }

        /// <summary>
        /// If this is never called, SetupUserInterface does nothing and Save returns null.
        /// </summary>
        public void SetNormativeBoxSettings(NormativeBoxSettings nbSettings)
        {
            normativeBoxSettings = nbSettings;
            SetupUserInterface();
        }

        /// <summary>
        /// The setter re-ranges the volume bars and refreshes their labels right away.
        /// </summary>
        public WBTSingleTympFrequency wBTSingleTympFrequency
        {
            get { return wbtprobeToneFrequency; }
            set
            {
                wbtprobeToneFrequency = value;
                UpdateScrollBars();
            }
        }
        /// <summary>
        /// Read only by the volume handlers to pick the unit. A change here shows in the labels
        /// only when one of those handlers next runs.
        /// </summary>
        public TestType TestType { get; set; }

        private void SetupUserInterface()
        {
            if(normativeBoxSettings == null)
            {
                return;
            }
            // Pressure values pass through unchanged in both directions. Volume is scaled by 10,
            // so 1.5 becomes 15; the cast truncates, so 0.25 becomes 2 and is saved back as 0.2.
            setupScrollBarNormativeMinPressure.Value = normativeBoxSettings.NormativeBoxMinPRessure;
            setupScrollBarNormativeMaxPressure.Value = normativeBoxSettings.NormativeBoxMaxPressure;

            setupScrollBarNormativeMinVolume.Value = (int)(normativeBoxSettings.NormativeBoxMinVolume * 10);
            setupScrollBarNormativeMaxVolume.Value = (int)(normativeBoxSettings.NormativeBoxMaxVolume * 10);
            
            checkBoxShowNormativeBox.Checked = normativeBoxSettings.NormativeBoxVisable;
            // Called directly so that the enabled state of the bars matches the loaded flag even
            // when Checked did not change.
            checkBoxShowNormativeBox_CheckedChanged(null, null);

            // Applies the range for the current frequency and refreshes the volume labels.
            UpdateScrollBars();

            doneInitializing = true;
        }

        /// <summary>
        /// Returns null when nothing was loaded. Otherwise it overwrites and returns the loaded
        /// instance, not a new copy.
        /// </summary>
        public NormativeBoxSettings Save()
        {
            if(normativeBoxSettings == null)
            {
                return null;
            }

            normativeBoxSettings.NormativeBoxMinPRessure = setupScrollBarNormativeMinPressure.Value;
            normativeBoxSettings.NormativeBoxMaxPressure = setupScrollBarNormativeMaxPressure.Value;

            // The cast to double comes before the division so that 15 becomes 1.5 and not 1.
            normativeBoxSettings.NormativeBoxMinVolume = (double)setupScrollBarNormativeMinVolume.Value / 10;
            normativeBoxSettings.NormativeBoxMaxVolume = (double)setupScrollBarNormativeMaxVolume.Value / 10;
            
            normativeBoxSettings.NormativeBoxVisable = checkBoxShowNormativeBox.Checked;

            return normativeBoxSettings;
        }

        /// <summary>
        /// The scroll handlers call this only when sender is non-null, so their programmatic calls
        /// stay silent; the check box handler calls it on every run.
        /// </summary>
        private void PropertyChanged()
        {
            if(!doneInitializing)
            {
                return;
            }
            if(TestPropertyChangedEvent != null)
            {
                TestPropertyChangedEvent(this, null);
            }
        }

        private void UpdateScrollBars()
        {
            // Under SingleTympFrequencyTymp226 both volume bars cap at 50 (5.0 after dividing by
            // 10). Values above the cap are clamped. The else branches call a handler with a null
            // sender, which fixes the label and the min/max order without raising the event.
            if(wbtprobeToneFrequency == WBTSingleTympFrequency.SingleTympFrequencyTymp226)
            {
                setupScrollBarNormativeMinVolume.Maximum = 50;
                setupScrollBarNormativeMaxVolume.Maximum = 50;
                if(setupScrollBarNormativeMinVolume.Value > 50)
                {
                    setupScrollBarNormativeMinVolume.Value = 50;
                }
                else
                {
                    setupScrollBarNormativeMaxVolume_ValueChanged(null, null);
                }
                if(setupScrollBarNormativeMaxVolume.Value > 50)
                {
                    setupScrollBarNormativeMaxVolume.Value = 50;
                }
                else
                {
                    setupScrollBarNormativeMinVolume_ValueChanged(null, null);
                }
            }
            else
            {
                // The other frequencies widen both bars to 150 (15.0). Because the range only
                // grows, no clamping is needed here; only the labels are refreshed.
                setupScrollBarNormativeMinVolume.Maximum = 150;
                setupScrollBarNormativeMaxVolume.Maximum = 150;
                setupScrollBarNormativeMaxVolume_ValueChanged(null, null);
                setupScrollBarNormativeMinVolume_ValueChanged(null, null);
            }
        }

        /// <summary>
        /// Raising min past max drags max up with it. For example, min moved to -100 while max is
        /// -200 sets max to -100.
        /// </summary>
        private void setupScrollBarNormativeMinPressure_ValueChanged(object sender, EventArgs e)
        {
            labelNormativeMinPressure.Text = global::ImpCommon.Properties.Resources.NormativeBoxMinPressure + " = " + setupScrollBarNormativeMinPressure.Value.ToString() + " " + global::ImpCommon.Properties.Resources.StringDapa;
            if(setupScrollBarNormativeMinPressure.Value > setupScrollBarNormativeMaxPressure.Value)
            {
                setupScrollBarNormativeMaxPressure.Value = setupScrollBarNormativeMinPressure.Value;
            }
            if(sender != null) 
            {
                PropertyChanged();
            }
        }

        /// <summary>
        /// Lowering max below min drags min down to match, the mirror of the min handler.
        /// </summary>
        private void setupScrollBarNormativeMaxPressure_ValueChanged(object sender, EventArgs e)
        {
            labelNormativeMaxPressure.Text = global::ImpCommon.Properties.Resources.NormativeBoxMaxPressure + " = " + setupScrollBarNormativeMaxPressure.Value.ToString() + " " + global::ImpCommon.Properties.Resources.StringDapa;
            if(setupScrollBarNormativeMinPressure.Value > setupScrollBarNormativeMaxPressure.Value)
            {
                setupScrollBarNormativeMinPressure.Value = setupScrollBarNormativeMaxPressure.Value;
            }
            if (sender != null)
            {
                PropertyChanged();
            }
        }

        private void setupScrollBarNormativeMinVolume_ValueChanged(object sender, EventArgs e)
        {
            // The label shows ml only for SingleTympFrequencyTymp226 when the test is not
            // OverPressure, and mmho otherwise. The shown value is tenths, so a bar value of 12
            // reads "1.2".
            if(wbtprobeToneFrequency == WBTSingleTympFrequency.SingleTympFrequencyTymp226 && TestType != TestType.OverPressure)
            {
                labelNormativeMinVolume.Text = global::ImpCommon.Properties.Resources.NormativeBoxMinVolume + " = " + ((double)setupScrollBarNormativeMinVolume.Value / 10).ToString() + " " + global::ImpCommon.Properties.Resources.Ml;
            }
            else
            {
                labelNormativeMinVolume.Text = global::ImpCommon.Properties.Resources.NormativeBoxMinVolume + " = " + ((double)setupScrollBarNormativeMinVolume.Value / 10).ToString() + " " + global::ImpCommon.Properties.Resources.Mmho;
            }
            if(setupScrollBarNormativeMinVolume.Value > setupScrollBarNormativeMaxVolume.Value)
            {
                setupScrollBarNormativeMaxVolume.Value = setupScrollBarNormativeMinVolume.Value;
            }
            if (sender != null)
            {
                PropertyChanged();
            }
        }

        /// <summary>
        /// Same unit choice and tenths display as the min volume handler. The ordering rule runs
        /// the other way: max falling below min pulls min down.
        /// </summary>
        private void setupScrollBarNormativeMaxVolume_ValueChanged(object sender, EventArgs e)
        {
            if(wbtprobeToneFrequency == WBTSingleTympFrequency.SingleTympFrequencyTymp226 && TestType != TestType.OverPressure)
            {
                labelNormativeMaxVolume.Text = global::ImpCommon.Properties.Resources.NormativeBoxMaxVolume + " = " + ((double)setupScrollBarNormativeMaxVolume.Value/ 10).ToString() + " " + global::ImpCommon.Properties.Resources.Ml;
            }
            else
            {
                labelNormativeMaxVolume.Text = global::ImpCommon.Properties.Resources.NormativeBoxMaxVolume + " = " + ((double)setupScrollBarNormativeMaxVolume.Value / 10).ToString() + " " + global::ImpCommon.Properties.Resources.Mmho;
            }

            if(setupScrollBarNormativeMinVolume.Value > setupScrollBarNormativeMaxVolume.Value)
            {
                setupScrollBarNormativeMinVolume.Value = setupScrollBarNormativeMaxVolume.Value;
            }
            if (sender != null)
            {
                PropertyChanged();
            }
        }

        /// <summary>
        /// Replaces the header text set in UpdateResources. It is write-only.
        /// </summary>
        public string Title
        {
            set { groupBoxNormativeBox.Text = value; }
        }

        public string CheckBoxText
        {
            set { checkBoxShowNormativeBox.Text = value; }
        }

        public bool ShowNormativeData
        {
            get { return checkBoxShowNormativeBox.Checked; }
            set { checkBoxShowNormativeBox.Checked = value; }
        }

        /// <summary>
        /// All four bars follow the check box state, so while the box is unchecked their values
        /// can't be edited but are still saved.
        /// </summary>
        private void checkBoxShowNormativeBox_CheckedChanged(object sender, EventArgs e)
        {
            if(checkBoxShowNormativeBox.Checked)
            {
                setupScrollBarNormativeMaxPressure.Enabled = true;
                setupScrollBarNormativeMaxVolume.Enabled = true;
                setupScrollBarNormativeMinPressure.Enabled = true;
                setupScrollBarNormativeMinVolume.Enabled = true;
            }
            else
            {
                setupScrollBarNormativeMaxPressure.Enabled = false;
                setupScrollBarNormativeMaxVolume.Enabled = false;
                setupScrollBarNormativeMinPressure.Enabled = false;
                setupScrollBarNormativeMinVolume.Enabled = false;
            }

            PropertyChanged();
        }
    }
}
