/*
 * Provides one row of reflex test settings: a select checkbox, an auto-run checkbox, and combo
 * boxes for output, stimulus, start level and stop level. The lists cascade. Choosing an output
 * rebuilds the stimulus list, choosing a stimulus rebuilds the start levels, and choosing a start
 * level rebuilds the stop levels so that they begin at the chosen start. Each of these steps
 * raises TestPropertyChangedEvent. A level above 100 shows a warning box. The stop-level handler
 * does nothing while initializing is true, and only the increase-level constructor or the
 * Initializing setter clears that flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZALNERO.Common.UI;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

using ImpCommon;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class ReflexLineControl : UserControl
    {
        /// <summary>
        /// Only builds the child controls. The output list stays empty, so nothing cascades.
        /// </summary>
        public ReflexLineControl()
        {
            InitializeComponent();
        }

        public ReflexLineControl(int increaselevel)
        {
            InitializeComponent();
            increaseLevel = increaselevel;
            this.Initialize();
            // Selecting the first output fires its handler, which fills the stimulus, start and
            // stop lists in turn. The stop handler returns early here because initializing is
            // still true, so no warning appears.
            outputComboBox.SelectedIndex = 0;
            initializing = false;
        }
        public ReflexLineControl(SubReflexSettings settings)
        {
            InitializeComponent();
            this.Initialize();

            // The order matters, because each list is filled only by the selection before it.
            // Output must be set before stimulus, and stimulus before the start level, which in
            // turn fills the stop list before the stop level is set. increaseLevel keeps its
            // default of 5, and initializing stays true until a caller sets Initializing.
            autoCheckBox.Checked = settings.AutoRun;
            SetIndex(outputComboBox, OutputDictionary.GetOutputText(settings.Output));
            SetIndex(stimulusComboBox, StimulusDictionary.GetStimulusText(settings.Stimulus));

            SetIndex(startLevelComboBox, settings.StartLevel.ToString());
            SetIndex(stopLevelComboBox, settings.StopLevel.ToString());
        }

        private void Initialize()
        {
            this.outputComboBox.Items.AddRange(OutputDictionary.GetOutputTextList().ToArray());

            startLevelComboBox.MaxDropDownItems = 8;
        }

        public bool StartStopLevelVisible
        {
            get { return startLevelComboBox.Visible && stopLevelComboBox.Visible; }
            set { startLevelComboBox.Visible = stopLevelComboBox.Visible = value; }
        }

        public bool StopLevelVisible
        {
            set { stopLevelComboBox.Visible = value; }
        }
        public int IncreaseLevel
        {
            set 
            { 
                increaseLevel = value;
                // Rebuilds the start list with the new step. The current start level is kept if
                // the new step still produces it.
                SetupStartLevel();
            }
        }
        public bool Initializing
        {
            set { initializing = value; }
        }
        private void PropertyChanged(Object sender, EventArgs e)
        {
            if (null != this.TestPropertyChangedEvent)
            {
                this.TestPropertyChangedEvent(sender, e);
            }
        }

        public bool CanMeasureIpsi
        {
            set
            {
                // With fewer than two outputs there is no index 1 to force, so nothing changes.
                if (outputComboBox.Items.Count < 2)
                    return;
                // false forces index 1 and locks the box, while true keeps the current selection
                // and unlocks it.
                outputComboBox.SelectedIndex = (value ? outputComboBox.SelectedIndex : 1);
                outputComboBox.Enabled = value;
            }
        }
        public bool AutoStart
        {
            get { return autoCheckBox.Checked; }
        }
        
        public bool Checked
        {
            get 
            {
                return checkBoxSelected.Checked;
            }
        }
        public Output Output
        {
            get
            {
                return OutputDictionary.GetOutputEnum(outputComboBox.Text);
            }
        }

        public Stimulus Stimulus
        {
            get
            {
                return StimulusDictionary.GetStimulusEnum(stimulusComboBox.Text);
            }
        }

        public int StartLevel
        {
            get
            {
                // Parses the text shown in the combo box as a short, then widens it to int.
                return Convert.ToInt16(startLevelComboBox.Text);
            }
        }

        public int StopLevel
        {
            get
            {
                 return Convert.ToInt16(stopLevelComboBox.Text);
            }
        }

        /// <summary>
        /// The height in pixels of one instance of this line control
        /// </summary>
        public static int LineHeight { get { return 29; } }

        private const int MinStartLevel = 50;
        /// <summary>
        /// Step between offered levels. It is set by the constructor or by IncreaseLevel.
        /// </summary>
        private int increaseLevel = 5;
        private bool initializing = true;
        /// <summary>
        /// Cleared while the start handler rebuilds the stop list, so that a high start level shows
        /// one warning instead of two.
        /// </summary>
        private bool stopChanged = true;
 
        public delegate void CheckedChanged();
        public event CheckedChanged OnCheckedChanged;

        public event EventHandler TestPropertyChangedEvent;

        //////////////////////////////////////////////////////////////////////////
        #region Events
        //////////////////////////////////////////////////////////////////////////
        private void checkBoxSelected_CheckedChanged(object sender, EventArgs e)
        {
            OnCheckedChanged?.Invoke();
        }

        private void outputComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupStimulus();
            PropertyChanged(this, null);
        }

        private void stimulusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupStartLevel();
            PropertyChanged(this, null);
        }

        private void startLevelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            stopChanged = false;
            SetupStopLevel();
            stopChanged = true;
            // The check runs after the stop list has been rebuilt, so the stop handler has already
            // run quietly under stopChanged being false.
            if (100 < Convert.ToInt16(startLevelComboBox.Text))
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.HighLevel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            PropertyChanged(this, null);
        }

        private void stopLevelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the warning and the change event while lists are being filled during
            // construction.
            if (initializing)
                return;

            if ((stopChanged) && (100 < Convert.ToInt16(stopLevelComboBox.Text)))
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.HighLevel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            PropertyChanged(this, null);
        }
        #endregion Events

        private static void SetIndex(System.Windows.Forms.ComboBox combo, string value)
        {
            int index = combo.FindStringExact(value);

            // Text that is not found selects the first item.
            combo.SelectedIndex = (index != -1 ? index : 0);
        }
        private void SetupStimulus()
        {
            List<Object> items = ((Output)OutputDictionary.GetOutputEnum(outputComboBox.SelectedItem.ToString()) == Output.Contralateral ? StimulusDictionary.GetContraStimulusTextList() : StimulusDictionary.GetIpsiStimulusTextList());
            // The position of the current stimulus in the new list is read before clearing. The
            // same stimulus stays selected if the new output still offers it, and otherwise the
            // first one is chosen. Setting the index then fires the stimulus handler, which
            // rebuilds the start levels.
            int index = items.IndexOf(stimulusComboBox.Text);
            this.stimulusComboBox.Items.Clear();
            this.stimulusComboBox.Items.AddRange(items.ToArray());
            stimulusComboBox.SelectedIndex = (index >= 0 ? index : 0);
        }

        private void SetupStartLevel()
        {
            Output outputSelection = (Output)OutputDictionary.GetOutputEnum(outputComboBox.SelectedItem.ToString());
            Stimulus stimulusSelection = (Stimulus)StimulusDictionary.GetStimulusEnum(stimulusComboBox.SelectedItem.ToString());

            int maxLevel;
            if (outputSelection == Output.Contralateral)
            {
                int maxContraLevel = StimulusDictionary.GetMaxContraLevel(stimulusSelection);
                // A maximum of 0 from the dictionary falls back to 120 for contralateral output,
                // and to 110 otherwise.
                maxLevel = (maxContraLevel == 0 ? 120 : maxContraLevel);
            }
            else
            {
                int maxIpsiLevel = StimulusDictionary.GetMaxIpsiLevel(stimulusSelection);
                maxLevel = (maxIpsiLevel == 0 ? 110 : maxIpsiLevel);
            }

            List<Object> items = new List<Object>();
            int defaultindex = 0;
            int minDefaultLevel = 80;

            // For example, with ipsi output, no maximum and a step of 5, the list is 50, 55, … 110
            // (13 items), and the default is 80 at index 6. With a step of 10 the list is 50…110,
            // and 80 sits at index 3.
            for (int i = MinStartLevel; i <= maxLevel; i += increaseLevel)
            {
                items.Add(i.ToString());
                if (i <= minDefaultLevel)
                    defaultindex = items.Count - 1;
            }

            // Keeps the previous start level if it is still offered, and otherwise uses the
            // default.
            int index = items.IndexOf(startLevelComboBox.Text);
            if (index < 0)
                index = defaultindex;
            if (index < 0)
                index = 0;

            this.startLevelComboBox.Items.Clear();
            this.startLevelComboBox.Items.AddRange(items.ToArray());
            startLevelComboBox.SelectedIndex = index;
        }

        private void SetupStopLevel()
        {
            // The stop list begins at the start level currently selected, so a stop level is never
            // below the start level.
            int minLevel = Convert.ToInt32(startLevelComboBox.SelectedItem);

            Output outputSelection = (Output)OutputDictionary.GetOutputEnum(outputComboBox.SelectedItem.ToString());
            Stimulus stimulusSelection = (Stimulus)StimulusDictionary.GetStimulusEnum(stimulusComboBox.SelectedItem.ToString());

            int maxLevel;
            if (outputSelection == Output.Contralateral)
            {
                int maxContraLevel = ImpSettingsData.StimulusDictionary.GetMaxContraLevel(stimulusSelection);
                maxLevel = (maxContraLevel == 0 ? 120 : maxContraLevel);
            }
            else
            {
                int maxIpsiLevel = ImpSettingsData.StimulusDictionary.GetMaxIpsiLevel(stimulusSelection);
                maxLevel = (maxIpsiLevel == 0 ? 110 : maxIpsiLevel);
            }

            List<Object> items = new List<Object>();
            int defaultindex = 0;
            int minDefaultLevel = 100;

            // For example, with a start of 90, a maximum of 110 and a step of 5, the list is 90,
            // 95, 100, 105, 110, and the default is 100 at index 2. With a start of 105 the list
            // is 105, 110, no item is at or below 100, and the default stays at index 0.
            for (int i = minLevel; i <= maxLevel; i += increaseLevel)
            {
                items.Add(i.ToString());
                if (i <= minDefaultLevel)
                    defaultindex = items.Count - 1;
            }

            int index = items.IndexOf(stopLevelComboBox.Text);
            if (index < 0)
                index = defaultindex;
            if (index < 0)
                index = 0;
            
            this.stopLevelComboBox.Items.Clear();
            this.stopLevelComboBox.Items.AddRange(items.ToArray());
            stopLevelComboBox.SelectedIndex = index;
        }
        private void autoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged(this, null);
        }

    }
}
