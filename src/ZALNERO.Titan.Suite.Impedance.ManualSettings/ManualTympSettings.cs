/*
 * Manual tympanometry panel with record, stop and release-pressure buttons. On Load it reads the
 * current settings index and TympanometrySettings from the logic manager, and the button handlers
 * use both. Record and stop switch which button is enabled, flip IsRecording, send a
 * ManualTympTestInfo to TestManager, update the settings flags and notify TestObserver. The space
 * key and the release-pressure hook call the same handlers.
 */
using System;
using System.Windows.Forms;

using ZALNERO.Common.UI;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public partial class ManualTympSettings : ManualUserControl
    {
        TympanometrySettings settings;
        private bool isRecording = false;
        private bool IsRecording { 
            get { return isRecording; } 
            // The event fires only on a real change, so assigning the current value again is
            // silent.
            set { if (value != isRecording) { isRecording = value; IsRecordingChanged(this, isRecording); } }
        }
        public event RecordingStateChanged IsRecordingChanged;
        int settingIndex = -1;
        public ManualTympSettings()
        {
            InitializeComponent();
            this.Width = Convert.ToInt32(250);
            this.controlHeight = 92;

            // The empty handler keeps IsRecordingChanged non-null when the setter raises it.
            this.IsRecordingChanged += (sender, recording) => { };

            UpdateResources();
        }

        void UpdateResources()
        {
            recordButton.Text = ImpCommon.Properties.Resources.String_ManualTympStartRecord;
            stopButton.Text = ImpCommon.Properties.Resources.String_ManualTympStopRecord;
            buttonReleasePressure.Text = ImpCommon.Properties.Resources.String_ManualTympReleasePressure;
            this.toolTip1.SetToolTip(this.recordButton, ImpCommon.Properties.Resources.String_ManualTympStartRecordTooltip);
            this.toolTip1.SetToolTip(this.stopButton, ImpCommon.Properties.Resources.String_ManualTympStopRecordTooltip);
        }
        private void ManualTympSettings_Load(object sender, EventArgs e)
        {
            // settingIndex and settings are set only here, so the button handlers depend on Load
            // having run; before that they see -1 and null.
            settingIndex = LogicManager.Instance().CurrentSettingsIndex;
            LogicManager manager = LogicManager.Instance();
            // The cast assumes the current settings are TympanometrySettings.
            settings = (TympanometrySettings)manager.GetTestSettings(settingIndex);

            //Only support one frequency in NXTG
            comboFrequency.SelectedIndex = 0;
            IsRecording = false;
        }

        private void recordButton_Click(object sender, EventArgs e)
        {
            // Only one of record and stop is enabled at a time, so the stop button's state shows
            // whether recording is in progress.
            this.stopButton.Enabled = true;
            this.recordButton.Enabled = false;
            IsRecording = true;

            ManualTympTestInfo info = new ManualTympTestInfo();
            info.isRecording = true;
            // Starting a recording asks for earlier manual data to be cleared.
            info.clearData = true;
            TestManager.Instance().SetManualTestInfo(settingIndex, info);
            settings.isRecording = true;
            settings.clearManualTest = true;
            // The record path passes 1 here, and the stop path passes 2.
            TestObserver.Instance.SettingsChanged(settingIndex, 1);
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            this.stopButton.Enabled = false;
            this.recordButton.Enabled = true;
            IsRecording = false;

            settings.isRecording = false;
            settings.clearManualTest = false;
            ManualTympTestInfo info = new ManualTympTestInfo();
            info.isRecording = false;
            info.clearData = false;
            TestManager.Instance().SetManualTestInfo(settingIndex, info);
            TestObserver.Instance.SettingsChanged(settingIndex, 2);
        }
            
        /// <summary>
        /// Resets only the buttons and IsRecording; nothing is sent to TestManager and settings is
        /// left unchanged.
        /// </summary>
        public override void ChanceSelectedEar(EarSide ear)
        {
            this.stopButton.Enabled = false;
            this.recordButton.Enabled = true;
            IsRecording = false;
        }

        private void buttonReleasePressure_Click(object sender, EventArgs e)
        {
            ManualTympTestInfo info = new ManualTympTestInfo();
            info.desiredPressure = 0;   // reset pressure to ambient
            // The stop button is enabled only while recording, so the pressure reset carries the
            // current recording state.
            info.isRecording = this.stopButton.Enabled;
            TestManager.Instance().SetManualTestInfo(settingIndex, info);
        }
            
               
        /// <summary>
        /// Toggles on IsRecording; null arguments are passed because the handlers do not read
        /// sender or e.
        /// </summary>
        public void OnSpaceClick()
        {
            if (!IsRecording)
            {
                recordButton_Click(null, null);
            }
            else
            {
                stopButton_Click(null, null);
            }
        }

        public void OnReleasePressure() 
        {
            this.buttonReleasePressure_Click(null, null);
        }

        /// <summary>
        /// The arrow-key hooks have empty bodies and do nothing.
        /// </summary>
        public void OnLeftArrow() 
        {
                                    
        }

        public void OnRightArrow() 
        {
           
        }
    }
}
