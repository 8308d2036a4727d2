/*
 * Modal wrapper around a PauseSetupControl that edits one PauseSettings object. The constructor
 * hands the settings to the control, reloads the control's fields from them and locks the name. OK
 * asks the control to save, while Cancel just closes the dialog through its DialogResult.
 */
using System;
using System.Drawing;

using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using Resources = global::ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
   public class PauseDialog:ZALNERO.Common.UI.GradientForm
   {
      private System.ComponentModel.IContainer components;
      private ZALNERO.Common.UI.Button button1;
      private PauseSetupControl pauseSetupControl1;
      private ZALNERO.Common.UI.Button button2;

      public PauseDialog(PauseSettings paSettings)
      {
         InitializeComponent();

          // The settings object has to be assigned before Reload, because Reload fills the
          // control's fields from it.
          this.pauseSetupControl1.PauseSettingsObj = paSettings;
          this.pauseSetupControl1.Reload();
          this.pauseSetupControl1.SetNameReadOnly(true);
          UpdateResources();
      }
      private void UpdateResources()
      {
          this.Text = Resources.StringPauseSetupCaption;

          this.button1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.OkButton;
          this.button2.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.CancelButton;
      }

       /// <summary>
       /// The OK button's DialogResult closes the dialog after this handler returns, so Save runs
       /// first. The Cancel button has no handler and never saves.
       /// </summary>
       private void button1_Click(object sender, EventArgs e)
      {
         this.pauseSetupControl1.Save();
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PauseDialog));
         this.button1 = new ZALNERO.Common.UI.Button();
         this.pauseSetupControl1 = new PauseSetupControl();
         this.button2 = new ZALNERO.Common.UI.Button();
         this.SuspendLayout();
         //
         // button1
         //
         this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.button1.ImageTransparentColor = System.Drawing.Color.Empty;
         resources.ApplyResources(this.button1, "button1");
         this.button1.Name = "button1";
         this.button1.Click += new System.EventHandler(this.button1_Click);
         //
         // pauseSetupControl1
         //
         this.pauseSetupControl1.BackColor = System.Drawing.Color.Transparent;
         resources.ApplyResources(this.pauseSetupControl1, "pauseSetupControl1");
         this.pauseSetupControl1.Name = "pauseSetupControl1";
         this.pauseSetupControl1.PauseSettingsObj = null;
         //
         // button2
         //
         this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.button2.ImageTransparentColor = System.Drawing.Color.Empty;
         resources.ApplyResources(this.button2, "button2");
         this.button2.Name = "button2";
         //
         // PauseDialog
         //
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.BackColor = System.Drawing.Color.AliceBlue;
         resources.ApplyResources(this, "$this");
         this.Controls.Add(this.button2);
         this.Controls.Add(this.button1);
         this.Controls.Add(this.pauseSetupControl1);
         this.Name = "PauseDialog";
         this.ResumeLayout(false);
      }
      #endregion
   }
}
