/*
 * Shows a reliability setting as a four-step track bar and converts between bar position and a
 * percentage. SetValues loads a CommonSettings value with the initializing flag raised, so that
 * load is not reported and does not mark the control dirty. Later moves of the bar go through
 * OnHasChanged, which raises PropertyChanged for "Reliability", sets IsDirty and refreshes the
 * percentage label.
 */
using System;
using System.ComponentModel;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.DPOAE.Data.DPSettings;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using System.Drawing;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public partial class ReliabilityControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// True only inside SetValues; OnHasChanged reads it to tell loaded values from user edits.
        /// </summary>
        bool initializing = false;

        public ReliabilityControl()
        {
            InitializeComponent();
            UpdateResources();
            IsDirty = false;
            // Replaces the DarkRed background assigned in InitializeComponent.
            this.BackColor = Color.Transparent;
        }

        void UpdateResources()
        {
            labelReliability.Text = string.Format(Resources.TextFollowedByColon, DPCommon.Properties.Resources.DPReliability);
            labelFast.Text = DPCommon.Properties.Resources.ReliabilityFast;
            labelReliable.Text = DPCommon.Properties.Resources.ReliabilityReliable;
            
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
 
        public float Reliability
        {
            get 
            { 
                return GetTrackBarValue(); 
            }
        }

        public bool IsDirty { get; set; }

        private void trackBarReliability_ValueChanged(object sender, EventArgs e)
        {
            OnHasChanged(new PropertyChangedEventArgs("Reliability"));
        }

        public void SetValues(CommonSettings commonSettings)
        {
            initializing = true;
            labelReliabilityValue.Text = commonSettings.ReliabilityString;
            // A ValueChanged raised here still reaches OnHasChanged, which overwrites the label
            // text set above with the formatted percentage but skips the event and the dirty flag.
            SetTrackBarValue(commonSettings.RealReliability);
            IsDirty = false;
            initializing = false;
        }

        protected virtual void OnHasChanged(PropertyChangedEventArgs e)
        {
            // IsDirty is set only when a handler is attached.
            if (PropertyChanged != null && !initializing)
            {
                IsDirty = true;
                PropertyChanged(this, e);
            }

            // Runs even while initializing, so the label always matches the bar.
            labelReliabilityValue.Text = string.Format(Resources.XPercent, GetTrackBarValue());
        }

        protected virtual float GetTrackBarValue()
        {
            // Position 0 gives 98, 1 gives 99, 2 gives 99.9 and 3 gives 99.99; any other position
            // also gives 98.
            switch (trackBarReliability.Value)
            {
                case 3:
                    return 99.99f;
                case 2:
                    return 99.9f;
                case 1:
                    return 99f;
                case 0:
                    return 98f;
                default:
                    return 98f;
            }
        }

        protected virtual void SetTrackBarValue(float realval)
        {
            // Scaling by 100 and rounding absorbs float error, e.g. 99.9f becomes 9990 and
            // position 2; 95, 0 and any unmatched value all land on position 0.
            switch ((int)Math.Round(realval*100,0))
            {
                case 9999:
                    trackBarReliability.Value = 3;
                    break;
                case 9990:
                    trackBarReliability.Value = 2;
                    break;
                case 9900:
                    trackBarReliability.Value = 1;
                    break;
                case 9800:
                    trackBarReliability.Value = 0;
                    break;
                case 9500:
                    trackBarReliability.Value = 0;
                    break;
                case 0:
                    trackBarReliability.Value = 0;
                    break;
                default:
                    trackBarReliability.Value = 0;
                    break;
            }
        }

    }
}
