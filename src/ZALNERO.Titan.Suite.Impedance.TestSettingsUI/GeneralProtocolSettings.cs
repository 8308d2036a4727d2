/*
 * Dialog that edits one field of a ProtocolSettings object, the start mode, through two radio
 * buttons. The constructor copies the current state into the radios and keeps Save disabled until
 * either radio changes. Save writes the chosen mode straight back into the object that was passed
 * in, while Cancel closes without touching it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
   public class GeneralProtocolSettings:ZALNERO.Common.UI.GradientForm
   {
      /// <summary>
      /// Held by reference, so Save changes this same instance and the caller sees the new mode
      /// without reading anything back from the form.
      /// </summary>
      private readonly ProtocolSettings settings;
      private ZALNERO.Common.UI.GroupBox groupBoxStartMode;
      private ZALNERO.Common.UI.RadioButton radioButtonManualStart;
      private ZALNERO.Common.UI.RadioButton radioButtonAutomaticStart;
      private ZALNERO.Common.UI.Button buttonCancel;
      private ZALNERO.Common.UI.Button buttonSave;
      private System.ComponentModel.IContainer components;

      public GeneralProtocolSettings(ProtocolSettings protocolSettings)
      {
          InitializeComponent();

          this.settings = protocolSettings;
          // Any state other than Automatic is shown as Manual, and Save only ever writes back
          // Automatic or Manual.
          if (this.settings.TitanSettingState == TitanSettingState.Automatic)
         {
             this.radioButtonAutomaticStart.Checked = true;
         }
         else
         {
             this.radioButtonManualStart.Checked = true;
         }

          // This must come after the Checked assignment above. The CheckedChanged handlers wired
          // in InitializeComponent fire there and enable Save, so this line turns it off again
          // until the user actually changes the selection.
          this.buttonSave.Enabled = false;
          this.UpdateResources();
      }

      private void UpdateResources()
      {
          this.Text = global::ImpCommon.Properties.Resources.StringProtocolSettings;
          this.groupBoxStartMode.Text = global::ImpCommon.Properties.Resources.TitanStartModeOnHandheldDevice;
          this.radioButtonAutomaticStart.Text = global::ImpCommon.Properties.Resources.AutoStartMeasurementRadioButton;
          this.radioButtonManualStart.Text = global::ImpCommon.Properties.Resources.ManualStartMeasurementRadioButton;

          this.buttonSave.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.ButtonSave;
          this.buttonCancel.Text = ZALNERO.Common.UI.Properties.Resources.Cancel;
      }

      private void radioButtonAutomaticStart_CheckedChanged(object sender, EventArgs e)
      {
         this.PropertyChanged();
      }

      private void radioButtonManualStart_CheckedChanged(object sender, EventArgs e)
      {
         this.PropertyChanged();
      }

      /// <summary>
      /// Any radio change enables Save, even switching back to the original mode, because nothing
      /// compares the selection with the stored state.
      /// </summary>
      private void PropertyChanged()
      {
         this.buttonSave.Enabled = true;
      }

      /// <summary>
      /// Locks only the radio buttons. Since Save is enabled only by a selection change, a
      /// read-only dialog normally leaves just Cancel usable.
      /// </summary>
      public void SetReadOnly()
      {
         this.radioButtonAutomaticStart.Enabled = false;
         this.radioButtonManualStart.Enabled = false;
         
         return;
      }

       /// <summary>
       /// Only the automatic radio is tested, so Manual is written whenever it is unchecked.
       /// </summary>
       private void Save()
      {
         if (this.radioButtonAutomaticStart.Checked == true)
         {
            this.settings.TitanSettingState = TitanSettingState.Automatic;
         }
         else
         {
            this.settings.TitanSettingState = TitanSettingState.Manual;
         }

        return;
      }

      

      /// <summary>
      /// Save runs before Close, and the button's DialogResult is OK, so the caller receives OK
      /// only after the settings object has been updated.
      /// </summary>
      private void buttonSave_Click(object sender, EventArgs e)
      {
         this.Save();
         this.Close();
      }

      /// <summary>
      /// Closes without calling Save, which leaves the settings object unchanged.
      /// </summary>
      private void buttonCancel_Click(object sender, EventArgs e)
      {
         this.Close();
      }
      #region Windows Form Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralProtocolSettings));
            this.groupBoxStartMode = new ZALNERO.Common.UI.GroupBox();
            this.radioButtonManualStart = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonAutomaticStart = new ZALNERO.Common.UI.RadioButton();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.buttonSave = new ZALNERO.Common.UI.Button();
            this.groupBoxStartMode.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBoxStartMode
            //
            this.groupBoxStartMode.CaptionFormat = ZALNERO.Common.UI.Wrap.TopLeft;
            this.groupBoxStartMode.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxStartMode.Controls.Add(this.radioButtonManualStart);
            this.groupBoxStartMode.Controls.Add(this.radioButtonAutomaticStart);
            resources.ApplyResources(this.groupBoxStartMode, "groupBoxStartMode");
            this.groupBoxStartMode.MakeRoomForImage = false;
            this.groupBoxStartMode.Name = "groupBoxStartMode";
            this.groupBoxStartMode.TabStop = false;
            //
            // radioButtonManualStart
            //
            resources.ApplyResources(this.radioButtonManualStart, "radioButtonManualStart");
            this.radioButtonManualStart.ForeColor = System.Drawing.Color.White;
            this.radioButtonManualStart.Name = "radioButtonManualStart";
            this.radioButtonManualStart.TabStop = true;
            this.radioButtonManualStart.UseVisualStyleBackColor = false;
            this.radioButtonManualStart.CheckedChanged += new System.EventHandler(this.radioButtonManualStart_CheckedChanged);
            //
            // radioButtonAutomaticStart
            //
            resources.ApplyResources(this.radioButtonAutomaticStart, "radioButtonAutomaticStart");
            this.radioButtonAutomaticStart.ForeColor = System.Drawing.Color.White;
            this.radioButtonAutomaticStart.Name = "radioButtonAutomaticStart";
            this.radioButtonAutomaticStart.TabStop = true;
            this.radioButtonAutomaticStart.UseVisualStyleBackColor = false;
            this.radioButtonAutomaticStart.CheckedChanged += new System.EventHandler(this.radioButtonAutomaticStart_CheckedChanged);           
            //
            // buttonCancel
            //
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // buttonSave
            //
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            //
            // GeneralProtocolSettings
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxStartMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GeneralProtocolSettings";
            this.groupBoxStartMode.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
