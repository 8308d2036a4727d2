using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Common.CommonSettings.BaseClasses;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    public class LeakMeterControl : IaUserControl 
    {
        #region Public fields and properties...
        /// <summary>
        /// Delegate that is pointing to the UpdatePressureLevel method.
        /// Used by the test logic if becoming out of the testing thread.
        /// </summary>
        public NewLevelDelegate NewLevelDe { get; }      

        /// <summary>
        /// Delegate that is pointing to the UpdateStartPressureLevel method.
        /// Used by the test logic if becoming out of the testing thread.
        /// </summary>
        public StartLevelDelegate StartLevelDe { get; }
        
        #endregion

        #region Private constant fields.
        /// <summary>
        /// Half-width of the meter scale: -50 to 50 around the start pressure.
        /// </summary>
        private const int PressureOffset = 50;
        #endregion

        #region Private fields
        /// <summary>
        /// Start pressure; stays 0 until UpdateStartPressureLevel runs, so earlier readings show
        /// unshifted.
        /// </summary>
        private int peakPressure;
        #endregion

        #region Constructor
        /// <summary>
        /// General constructor.
        /// </summary>
        public LeakMeterControl()
        {
            InitializeComponent();
            NewLevelDe = UpdatePressureLevel;
            StartLevelDe = UpdateStartPressureLevel;  
            LeakMeter.Minimum = 0 - PressureOffset;
            LeakMeter.Maximum = PressureOffset;
            peakPressure = 0;
            UpdateResources();
        }

        #endregion 

        #region Private methods
        /// <summary>
        /// Updates the resources viewed on the user interface elements.
        /// </summary>
        private void UpdateResources()
        {
        }

        /// <summary>
        /// To be called when new pressure level measured.
        /// </summary>
        /// <param name="value">New level measured.</param>
        private void UpdatePressureLevel(int value)
        {
            if (InvokeRequired)
            {
                // Re-posts this same method to the UI thread without waiting, so the measuring
                // thread never blocks and the else branch always runs on the UI thread.
                UpdatePressureLevelDelegate de = UpdatePressureLevel;
                BeginInvoke(de, value);
            }
            else
            {
                // Only raw readings from -600 to 300 are shown; others are dropped. The meter
                // shows the reading minus the start pressure, e.g. start 100 and reading 130 gives
                // 30.
                if ((-600 <= value)&&(value <= 300))
                    LeakMeter.Value = value - peakPressure;

            }
        }

        /// <summary>
        /// To be called when new peak pressure level ( when test starts ) measured.
        /// </summary>
        /// <param name="value">New level measured.</param>
        public void UpdateStartPressureLevel(int value)
        {
            if (InvokeRequired)
            {
                UpdateStartPressureDelegate de = UpdateStartPressureLevel;
                BeginInvoke(de, value);
            }
            else
            {
                // Resets the meter to ±PressureOffset around the new start pressure before later
                // readings are taken relative to it.
                LeakMeter.Minimum = 0-PressureOffset;
                LeakMeter.Maximum = PressureOffset;
                peakPressure = value;
            }
        }
        #endregion

        #region Designer logic
        private System.ComponentModel.IContainer components;

        public ZALNERO.Common.UI.LeakMeter LeakMeter { get; set; }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it may be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LeakMeter = new LeakMeter();
            this.SuspendLayout();
            this.LeakMeter.Dock = DockStyle.Fill;
            this.LeakMeter.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.LeakMeter.ForeColor = Color.White;
            this.LeakMeter.LargeChange = 0;
            this.LeakMeter.Location = new Point(0, 0);
            this.LeakMeter.Name = "leakMeter1";
            this.LeakMeter.Size = new Size(150, 32);
            this.LeakMeter.TabIndex = 0;
            this.LeakMeter.TabStop = true;
            this.LeakMeter.Value = 0;
             
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.LeakMeter);
            this.Name = "LeakMeterControl";
            this.Size = new Size(150, 32);
            this.ResumeLayout(false); 
        }
        #endregion
    }
}
