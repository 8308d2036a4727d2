/*
 * A manual-settings panel for reflex tests that holds one ManualVolumeMeasurement inside a table
 * layout and keeps that child's CurrentIndex in step with its own. The constructor fixes the width
 * at 250 and sets the base class's controlHeight to 192. The panel can read the base class's
 * current settings as StandardReflexSettings, but only for reflex test types.
 */
using System;
using System.ComponentModel;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Settings;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

using System.Drawing;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public class ManualReflexSettings : ManualUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        private TableLayoutPanel tableLayoutPanel2;

        private ManualVolumeMeasurement manuamlVM;

        public ManualReflexSettings()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Convert.ToInt32(250f) gives the whole number 250.
            Width = Convert.ToInt32(250f);
            controlHeight = 192;
        }

        public override int CurrentIndex
        {
            get
            {
                return base.CurrentIndex;
            }
            set
            {
                // The base value is stored first and then passed on, so the panel and its child
                // always hold the same index after a set; the child starts at -1 from
                // InitializeComponent.
                base.CurrentIndex = value;
                manuamlVM.CurrentIndex = value;
            }
        }

        StandardReflexSettings GetReflexSettings()
        {
            TestSettings settings = base.GetSettings();

            TestType testType = settings.Testtype;
            // The cast below is only attempted for these two test types; any other type returns
            // null, so callers must check for null before use.
            if (testType == TestType.Reflex || testType == TestType.REFLEX_HIGH_ACCURACY)
            {
                return (StandardReflexSettings)settings;
            }

            return null;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(ManualReflexSettings));
            this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.manuamlVM = new ZALNERO.Titan.Suite.Impedance.ManualSettings.ManualVolumeMeasurement();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.manuamlVM, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.manuamlVM.BackColor = System.Drawing.Color.Transparent;
            this.manuamlVM.CurrentIndex = -1;
            resources.ApplyResources(this.manuamlVM, "manuamlVM");
            this.manuamlVM.Name = "manuamlVM";
            this.manuamlVM.ProbeFrequency = 226;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this, "$this");
            this.Name = "ManualReflexSettings";
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
