/*
 * A modal picker for the startup module: five radio buttons each map to one ModuleId, and a single
 * field holds the current choice. The constructor builds the controls, then replaces the window
 * title and button captions with localized strings. A caller writes StartupModuleId to check the
 * matching button, the user clicks buttons whose CheckedChanged handlers overwrite the field, and
 * the caller reads the same property back.
 */
using System;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteResources;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// Dialog choosing the module opened at startup. Set StartupModuleId before showing it and read
    /// it back after it closes with OK.
    /// </summary>
    public class StartupScreenSelector : GradientForm
    {
        /// <summary>
        /// Written by the property setter and by every CheckedChanged handler, read only by the
        /// getter; until one of these runs it holds the enum's zero value.
        /// </summary>
        private ModuleId newModuleId;

        public StartupScreenSelector()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes to controls created there and
            // replaces any text set while building them.
            UpdateResources();
        }

        private void UpdateResources()
        {
            Text = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StartupScreenSelectorDialogHeader;
            buttonOK.Text = ZALNERO.Common.UI.Properties.Resources.Ok;
            buttonCancel.Text = ZALNERO.Common.UI.Properties.Resources.Cancel;
        }

        /// <summary>
        /// None of these handlers tests Checked, so the stored id follows whichever button raised
        /// CheckedChanged last, whether it was being checked or cleared.
        /// </summary>
        private void radioButtonMain_CheckedChanged(object sender, EventArgs e)
        {
            newModuleId = ModuleId.TitanSuite;
        }

        private void radioButtonImp_CheckedChanged(object sender, EventArgs e)
        {
            newModuleId = ModuleId.IMP;
        }

        private void radioButtonAbris_CheckedChanged(object sender, EventArgs e)
        {
            newModuleId = ModuleId.ABRIS;
        }

        private void radioButtonDp_CheckedChanged(object sender, EventArgs e)
        {
            newModuleId = ModuleId.DP;
        }

        private void radioButtonTe_CheckedChanged(object sender, EventArgs e)
        {
            newModuleId = ModuleId.TEOAE;
        }

        /// <summary>
        /// The dialog closes through the DialogResult values set on both buttons, not through these
        /// handlers.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
           
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
           
        }

        public ModuleId StartupModuleId
        {
            set
            {
                // Stored first; checking a button below raises its CheckedChanged handler, which
                // sets the same id again. Ids without a button of their own check the main button
                // instead.
                newModuleId = value;
                // Example: setting IMP stores IMP and checks radioButtonImp, whose handler stores
                // IMP again, so the field and the checked button agree.
                switch (newModuleId)
                {
                    case ModuleId.TitanSuite:
                        radioButtonMain.Checked = true;
                        break;
                    case ModuleId.IMP:
                        radioButtonImp.Checked = true;
                        break;
                    case ModuleId.TEOAE:
                        radioButtonTe.Checked = true;
                        break;
                    case ModuleId.DP:
                        radioButtonDp.Checked = true;
                        break;
                    case ModuleId.ABRIS:
                        radioButtonAbris.Checked = true;
                        break;
                    // An id outside these five stays stored unless checking radioButtonMain raises
                    // its handler, which then stores TitanSuite.
                    default:
                        radioButtonMain.Checked = true;
                        break;
                }
            }
            // DialogResult is not checked, so after Cancel this still returns whatever the last
            // handler or setter stored.
            get { return newModuleId; }
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private RadioButton radioButtonMain;
        private RadioButton radioButtonImp;
        private RadioButton radioButtonAbris;
        private RadioButton radioButtonDp;
        private RadioButton radioButtonTe;
        private Button buttonCancel;
        private Button buttonOK;

        /// <summary>
        /// Wires each radio button to its handler and gives OK and Cancel their DialogResult
        /// values; with ControlBox off, the title bar offers no close button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupScreenSelector));
            this.radioButtonMain = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonImp = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonAbris = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonDp = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonTe = new ZALNERO.Common.UI.RadioButton();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.SuspendLayout();
            // 
            // radioButtonMain
            // 
            resources.ApplyResources(this.radioButtonMain, "radioButtonMain");
            this.radioButtonMain.ForeColor = System.Drawing.Color.White;
            this.radioButtonMain.Name = "radioButtonMain";
            this.radioButtonMain.TabStop = true;
            this.radioButtonMain.UseVisualStyleBackColor = false;
            this.radioButtonMain.CheckedChanged += new System.EventHandler(this.radioButtonMain_CheckedChanged);
            // 
            // radioButtonImp
            // 
            resources.ApplyResources(this.radioButtonImp, "radioButtonImp");
            this.radioButtonImp.ForeColor = System.Drawing.Color.White;
            this.radioButtonImp.Name = "radioButtonImp";
            this.radioButtonImp.TabStop = true;
            this.radioButtonImp.UseVisualStyleBackColor = false;
            this.radioButtonImp.CheckedChanged += new System.EventHandler(this.radioButtonImp_CheckedChanged);
            // 
            // radioButtonAbris
            // 
            resources.ApplyResources(this.radioButtonAbris, "radioButtonAbris");
            this.radioButtonAbris.ForeColor = System.Drawing.Color.White;
            this.radioButtonAbris.Name = "radioButtonAbris";
            this.radioButtonAbris.TabStop = true;
            this.radioButtonAbris.UseVisualStyleBackColor = false;
            this.radioButtonAbris.CheckedChanged += new System.EventHandler(this.radioButtonAbris_CheckedChanged);
            // 
            // radioButtonDp
            // 
            resources.ApplyResources(this.radioButtonDp, "radioButtonDp");
            this.radioButtonDp.ForeColor = System.Drawing.Color.White;
            this.radioButtonDp.Name = "radioButtonDp";
            this.radioButtonDp.TabStop = true;
            this.radioButtonDp.UseVisualStyleBackColor = false;
            this.radioButtonDp.CheckedChanged += new System.EventHandler(this.radioButtonDp_CheckedChanged);
            // 
            // radioButtonTe
            // 
            resources.ApplyResources(this.radioButtonTe, "radioButtonTe");
            this.radioButtonTe.ForeColor = System.Drawing.Color.White;
            this.radioButtonTe.Name = "radioButtonTe";
            this.radioButtonTe.TabStop = true;
            this.radioButtonTe.UseVisualStyleBackColor = false;
            this.radioButtonTe.CheckedChanged += new System.EventHandler(this.radioButtonTe_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // StartupScreenSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.radioButtonTe);
            this.Controls.Add(this.radioButtonDp);
            this.Controls.Add(this.radioButtonAbris);
            this.Controls.Add(this.radioButtonImp);
            this.Controls.Add(this.radioButtonMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartupScreenSelector";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
