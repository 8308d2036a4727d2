/*
 * A panel that picks which tympanogram curves to show (Y, G, B, phase), a show/hide flag and a
 * measurement frequency, and reports each user change to its host. The constructor reads
 * LicenseHolder once: the frequency slider and its label appear only with the select-frequency
 * license, and the four curve check boxes are enabled only with the SelectTymp license. The host
 * fills the combo box through TympDataSource, then loads state with SetValues. Every change
 * handler funnels into PropertyChange, which raises TestPropertyChangedEvent only while
 * doneInitializing is true.
 */
using System;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings;
using ZALNERO.Common.UIControlSettings;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI.WBT
{
    /// <summary>
    /// Summary description for TympSelectionControl
    /// </summary>
    public partial class TympSelectionControl : IaUserControl
    {
        /// <summary>
        /// False while the constructor and SetValues assign control values, so the change events
        /// those assignments raise are not forwarded to the host.
        /// </summary>
        bool doneInitializing = false;
        /// <summary>
        /// Captured once in the constructor. SetValues uses it to turn a Selectable frequency into
        /// Hz_200 when the license is missing.
        /// </summary>
        readonly bool hasSelectFrequencyLicense;

        /// <summary>
        /// Gets or sets the check box show hide.
        /// </summary>
        /// <value>
        /// The check box show hide.
        /// </value>
        public bool CheckBoxShowHide
        {
            get
            {
                return checkBoxShow.Checked;
            }
            set
            {
                checkBoxShow.Checked = value;
            }
        }

        public bool ShowY
        {
            get
            {
                return checkBoxShowY.Checked;
            }
            set
            {
                checkBoxShowY.Checked = value;
            }
        }

        /// <summary>
        /// Write-only. The items' ToString text must match the strings from
        /// WBTSingleTympFrequencyDictionary, because SetValues selects by that text and the combo
        /// handler compares against it.
        /// </summary>
        public object TympDataSource
        {
            set
            {
                this.comboBoxFrequency.DataSource = value;
            }
        }

        public bool ShowG
        {
            get
            {
                return checkBoxShowG.Checked;
            }
            set
            {
                checkBoxShowG.Checked = value;
            }
        }

        public bool ShowB
        {
            get
            {
                return checkBoxShowB.Checked;
            }
            set
            {
                checkBoxShowB.Checked = value;
            }
        }

        public bool ShowP
        {
            get
            {
                return checkBoxShowP.Checked;
            }
            set
            {
                checkBoxShowP.Checked = value;
            }
        }

        public int FreqSlider
        {
            get
            {
                return this.sliderFrequencySelect.Value;
            }
            set
            {
                this.sliderFrequencySelect.Value = value;
            }
        }


        /// <summary>
        /// The setter prepends a space, so a get after a set does not return the input: setting
        /// "Hz" reads back as " Hz". The slider handler also overwrites this text on each slider
        /// change.
        /// </summary>
        public string Hz
        {
            get
            {
                return this.labelSelectFreq1.Text;
            }
            set
            {
                this.labelSelectFreq1.Text = " " + value;
            }
        }

        public object ComboBoxSelector
        {
            get
            {
                return this.comboBoxFrequency.SelectedItem;
            }
            set
            {
                this.comboBoxFrequency.SelectedItem = value;
            }
        }

        public TympSelectionControl()
        {
            InitializeComponent();

            LicenseHolder licenceManager = LicenseHolder.Instance();
            // This is only the starting visibility. comboBoxFrequency_1_SelectedIndexChanged later
            // shows or hides the same two controls from the selected item alone.
            this.labelSelectFreq1.Visible = this.sliderFrequencySelect.Visible = licenceManager.HasLicenseToSelectFrequency;

            // check for license
            bool hasSelectTympLicense = licenceManager.HasLicense(TestType.SelectTymp);
            hasSelectFrequencyLicense = licenceManager.HasLicenseToSelectFrequency;

            // The slider still holds the designer value of 200 here, so the label starts as "200 "
            // followed by the SelectFrequency resource. This matches the format the slider handler
            // uses.
            this.labelSelectFreq1.Text = this.FreqSlider.ToString() + " " + ImpCommon.Properties.Resources.SelectFrequency;

            this.checkBoxShowY.Enabled = checkBoxShowG.Enabled = this.checkBoxShowB.Enabled = this.checkBoxShowP.Enabled = hasSelectTympLicense;

            // Replaces the designer maximum of 4000. The designer minimum of 200 and step of 50
            // stay in place.
            this.sliderFrequencySelect.Maximum = ImpCommon.ImpConstants.FlexTympMaxFrequency;

            // Set before UpdateResources, which changes only Text values and has no handlers wired
            // to it.
            doneInitializing = true;
            this.UpdateResources();

        }

        private void UpdateResources()
        {
            this.checkBoxShow.Text = Resources.StringShowHide;
            this.labelFrequency.Text = Resources.Frequency;
            this.labelCurves.Text = ImpCommon.Properties.Resources.String_TympSelectionControlCurves;
            this.checkBoxShowY.Text = ImpCommon.Properties.Resources.StringY;
            this.checkBoxShowB.Text = ImpCommon.Properties.Resources.StringB;
            this.checkBoxShowG.Text = ImpCommon.Properties.Resources.StringG;
            this.checkBoxShowP.Text = ImpCommon.Properties.Resources.StringPh;
        }


        /// <summary>
        /// Notifications are switched off for the duration of the load. The slider and check boxes
        /// are assigned first, then the combo box. Without the license, a Selectable frequency is
        /// replaced by Hz_200, so the saved state can never expose the slider.
        /// </summary>
        public void SetValues(int sliderFreq, bool showY, bool showG, bool showB, bool showP, bool showHide, WBTSingleTympFrequency tympFrequency)
        {
            doneInitializing = false;
            this.sliderFrequencySelect.Value = sliderFreq;
            this.checkBoxShowY.Checked = showY;
            this.checkBoxShowG.Checked = showG;
            this.checkBoxShowB.Checked = showB;
            this.checkBoxShowP.Checked = showP;
            this.checkBoxShow.Checked = showHide;
            if (!hasSelectFrequencyLicense && tympFrequency == WBTSingleTympFrequency.Selectable)
            {
                tympFrequency = WBTSingleTympFrequency.Hz_200;
            }
            
            this.comboBoxFrequency.SelectedItem = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyText(tympFrequency);

            // The flag is set again here, so change events raised by the assignments above are
            // not passed on to the host, while later changes are.
            doneInitializing = true;
        }

        private void PropertyChange()
        {
            // Notifications are dropped until doneInitializing is true, so changes made while the
            // control is built never reach the host.
            if (!doneInitializing)
                return;

            // EventArgs is always null, so subscribers must read the new state from the control's
            // properties.
            TestPropertyChangedEvent?.Invoke(this, null);
        }


        private void comboBoxFrequency_1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The slider and its label are visible only when the selected item's text equals the
            // Selectable entry's text. Any fixed frequency hides them.
            this.labelSelectFreq1.Visible = this.sliderFrequencySelect.Visible =
                this.comboBoxFrequency.SelectedItem.ToString() == WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyText(WBTSingleTympFrequency.Selectable);

            this.PropertyChange();
        }

        private void sliderFrequencySelect1_ValueChanged(object sender, EventArgs e)
        {
            this.labelSelectFreq1.Text = this.sliderFrequencySelect.Value.ToString() + " " + ImpCommon.Properties.Resources.SelectFrequency;

            this.PropertyChange();
        }

        private void checkBoxTymp1ShowY_CheckedChanged(object sender, EventArgs e)
        {
            // A call with a null sender returns without notifying the host. The same guard appears
            // in every check-box handler.
            if (sender == null) return;

            this.PropertyChange();
        }

        private void checkBoxTymp1ShowG_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == null) return;

            this.PropertyChange();
        }

        private void checkBoxTymp1ShowB_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == null) return;

            this.PropertyChange();
        }

        private void checkBoxTymp1ShowP_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == null) return;

            this.PropertyChange();
        }

        /// <summary>
        /// Raised through PropertyChange by every combo, slider and check-box handler once loading
        /// is done.
        /// </summary>
        public event EventHandler TestPropertyChangedEvent;

        private void checkBoxShow_2_SingleTymp_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == null) return;

            this.PropertyChange();
        }
    }
}
