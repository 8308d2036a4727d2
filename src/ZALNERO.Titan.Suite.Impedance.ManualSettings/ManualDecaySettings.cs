/*
 * Manual reflex decay panel that pairs a volume measurement control with a duration slider.
 * Assigning CurrentIndex passes the index to the child control and loads that test's stored
 * TestDuration into the slider. Moving the slider sends a ManualReflexDecayTestInfo for the
 * current index to the logic manager. TestStart and TestStop lock and then unlock the slider and
 * the pressure selection while a test runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public partial class ManualDecaySettings : ManualUserControl
    {
        public override int CurrentIndex
        {
            get
            {
                return base.CurrentIndex;
            }
            set
            {
                base.CurrentIndex = value;
                this.manualVM.CurrentIndex = value;
                // The cast assumes the settings for this index are ReflexDecaySettings; any other
                // type throws InvalidCastException.
                ReflexDecaySettings settings = (ReflexDecaySettings)GetSettings();
                this.sliderDuration.Value = settings.TestDuration;
                
            }
        }

        public ManualDecaySettings()
        {
            InitializeComponent();
            this.Width = Convert.ToInt32(250);
            this.controlHeight = 185;

            UpdateResources();
        }

        void UpdateResources()
        {
            this.labelDuration.Text = ImpCommon.Properties.Resources.String_ManualDecayControlDuration;
        }
        private void sliderDuration_ValueChanged(object sender, EventArgs e)
        {           
            // An index of -1 means no test is assigned, so slider changes made before an index is
            // set are not sent.
            if (currentIndex != -1)
            {
                ManualReflexDecayTestInfo info = new ManualReflexDecayTestInfo();
                info.Description = "SettingsChanged";
                // Rounds down to a multiple of 5; for example, 23 becomes 23 - 3 = 20. With the
                // designer range of 10 to 30, the only results are 10, 15, 20, 25 and 30.
                info.TestDuration = sliderDuration.Value - sliderDuration.Value % 5;
                LogicManager.Instance().SetManualTestInfo(currentIndex, info);
            }
        }

        public override void TestStart()
        {
            base.TestStart();
            // Pressure selection is locked together with the duration until TestStop re-enables
            // both.
            this.sliderDuration.Enabled = false;
            this.manualVM.EnablePressureSelection = false;
        }

        public override void TestStop()
        {
            base.TestStop();
            this.sliderDuration.Enabled = true;
            this.manualVM.EnablePressureSelection = true;
        }
    }
}
