/*
 * Lets a user edit a pause step's test name, comment text and picture, and writes them into a
 * PauseSettings object. The settings constructor copies the name, comment and media path into the
 * text boxes and picture box. Later text edits or a picture removal go through PropertyChanged,
 * which raises TestPropertyChangedEvent and sets settingsChanged; ControlChanged reports that flag
 * and Save checks it. A picture choice is held in imagePath and imageRemoved until Save decides
 * what to write to MediaPath. Name edits also raise NameChanged with the new text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using Resources = global::ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
   
   /// <summary>
   /// Editor for a pause step's name, text and picture. Edits reach PauseSettingsObj only through
   /// Save.
   /// </summary>
   public class PauseSetupControl : ZALNERO.Common.UI.IaUserControl, SetupFormInterface
    {        
        private ZALNERO.Common.UI.Button RemoveButton;
        private ZALNERO.Common.UI.Button InsertButton;       
        private ZALNERO.Common.UI.RichTextBox EditTextBox;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private ZALNERO.Common.UI.GroupBox groupBox1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Path picked in the insert dialog; empty when no new picture is pending. Save writes it
        /// to MediaPath only when it is not empty.
        /// </summary>
        private string imagePath = "";
        /// <summary>
        /// Set by RemoveButton_Click so that Save can clear MediaPath when imagePath is empty.
        /// </summary>
        private bool imageRemoved = false;
        /// <summary>
        /// Set by any edit after initialization or by a picture chosen in the dialog. Nothing in
        /// this class clears it, so it stays true after Save.
        /// </summary>
        private bool settingsChanged = false;
        /// <summary>
        /// The picture box's designer background, kept so RemoveButton_Click can put it back. Only
        /// the settings constructor fills it, so after the parameterless constructor it stays null.
        /// </summary>
        System.Drawing.Image backgroundImage = null;       
        private ZALNERO.Common.UI.Label label1;
        private ZALNERO.Common.UI.Label label2;
        /// <summary>
        /// Stays false while the constructors fill the fields, so the text changes made there raise
        /// no change notification.
        /// </summary>
        private bool doneInitializing = false;
        private System.Windows.Forms.PictureBox pictureBox;
        private ZALNERO.Common.UI.TextBox nameOfSelectedTestTextBox;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Label label3;

        /// <summary>
        /// Raised through PropertyChanged with null EventArgs, so handlers must not read the args.
        /// </summary>
        public event System.EventHandler TestPropertyChangedEvent;
      
      /// <summary>
      /// No settings object is attached here, so Save returns false until PauseSettingsObj is set
      /// from outside.
      /// </summary>
      public PauseSetupControl()
        {
            InitializeComponent();
            doneInitializing = true;
               UpdateResources();
        }
       
       /// <summary>
       /// 
       /// </summary>
       /// <param name="paSettings"></param>
      public PauseSetupControl(TestSettings paSettings)
        {
            // Runs first so the picture box and text boxes exist before the settings fill them.
            InitializeComponent();

            //keep a copy of the image 
            this.backgroundImage = this.pictureBox.BackgroundImage;

            // Throws InvalidCastException if the settings are not PauseSettings.
            this.PauseSettingsObj = (PauseSettings)paSettings;
            // These assignments fire the TextChanged handlers, but doneInitializing is still
            // false, so PropertyChanged returns early. No NameChanged handler can be attached yet,
            // so that event does not fire either.
            this.nameOfSelectedTestTextBox.Text = this.PauseSettingsObj.TestName;
            this.EditTextBox.Text = this.PauseSettingsObj.Comment;
            // A picture that loads replaces the designer background; an empty or missing path
            // leaves the background showing.
            this.LoadAndDisplayImage(this.PauseSettingsObj.MediaPath);

            doneInitializing = true;
            UpdateResources();
        }


        /// <summary>
        /// Replaces the designer captions with resource strings. label3 and groupBox1 use the
        /// impedance resources, and the other labels and buttons use the suite resources.
        /// </summary>
        private void UpdateResources()
      {
          this.label3.Text = Resources.String_SetupTestName;
          this.groupBox1.Text = Resources.StringPauseSetupSettings;
          this.label1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringPause;
          this.label2.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringText;
          this.InsertButton.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringInsert;
          this.RemoveButton.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringRemove;
      }
       #region Utility Methods
      /// <summary>
      /// Raises TestPropertyChangedEvent with null event args and marks the control as changed. It
      /// does nothing before initialization ends.
      /// </summary>
      private void PropertyChanged()
        {
           if (this.doneInitializing == false)
            {
                return;
            }
           if (TestPropertyChangedEvent != null)
              TestPropertyChangedEvent(this, null);

                // Set even when nobody listens to the event.
                this.settingsChanged = true;
        }
        #endregion //Utility Methods

       #region Load/Save Functions
      /// <summary>
      /// Refreshes the text and picture but not the name. PauseSettingsObj must be set first.
      /// Because initialization is already done, the text change here marks the control as changed.
      /// </summary>
      public void Reload()
      {
         this.EditTextBox.Text = this.PauseSettingsObj.Comment;
         // An empty MediaPath does not clear a picture that is already shown.
         this.LoadAndDisplayImage(this.PauseSettingsObj.MediaPath);
      }

      /// <summary>
      /// Set by the settings constructor or from outside. Reload reads it without a null check, so
      /// it must be set before Reload is called.
      /// </summary>
      public ZALNERO.Titan.Suite.Impedance.ImpSettingsData.PauseSettings PauseSettingsObj { get; set; }

       #endregion //Load/Save Functions

        private void InsertButton_Click(object sender, EventArgs e)
        {
            // Ignores clicks from mouse buttons other than the left one. Keyboard activation
            // passes plain EventArgs and goes through.
            if (null != e && typeof(System.Windows.Forms.MouseEventArgs) == e.GetType() && ((System.Windows.Forms.MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // Cleared before the dialog opens; a cancelled dialog restores the previous imagePath.
            string previousImagePath = this.imagePath;
            this.imagePath = "";
            this.openFileDialog1.Filter = Resources.FileSelectImageTypes;
            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.imagePath = this.openFileDialog1.FileName;               
                // If the file fails to load, imagePath still holds the path, and Save writes it.
                this.LoadAndDisplayImage(this.imagePath);
                // Marks the control as changed without raising TestPropertyChangedEvent.
                this.settingsChanged = true;		
            }
            else
            {
                this.imagePath = previousImagePath;
            }
        }

        /// <summary>
        /// A null, empty or missing path leaves the current picture as it is, and any load
        /// exception is swallowed.
        /// </summary>
        private void LoadAndDisplayImage(string mediaPath)
        {
           if (String.IsNullOrEmpty(mediaPath) == false)
            {
                // The existence check returns before any load is tried.
                if (File.Exists(mediaPath) == false)
                    return;

                try
                {
                    // Image.FromFile keeps the file open for as long as the image exists.
                    this.pictureBox.Image = System.Drawing.Image.FromFile(mediaPath);
                    // Clearing the background keeps the designer placeholder from showing behind
                    // the loaded picture.
                    this.pictureBox.BackgroundImage = null;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Uses the same left-button filter as InsertButton_Click.
        /// </summary>
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            if (null != e && typeof(System.Windows.Forms.MouseEventArgs) == e.GetType() && ((System.Windows.Forms.MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // Puts back the saved placeholder; after the parameterless constructor that value is
            // null, so the background is cleared.
            this.pictureBox.BackgroundImage = this.backgroundImage;
            this.pictureBox.Image = null;
            // With imagePath empty, Save takes the imageRemoved branch and writes an empty
            // MediaPath. A later insert sets imagePath again, and that path takes precedence in
            // Save.
            this.imagePath = "";
            this.imageRemoved = true;
            this.PropertyChanged();
        }

        private void EditTextBox_TextChanged(object sender, EventArgs e)
        {
            this.PropertyChanged();
        }

        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
           // Besides the general change notice, listeners get the new name text.
           this.PropertyChanged();
           if (NameChanged != null)
              NameChanged(this.nameOfSelectedTestTextBox.Text);
        }

       #region SetupFormInterface Members
      /// <summary>
      /// 
      /// </summary>
      /// <returns></returns>
      public bool IsValid()
      {
         //for now we are not going to check any validation for this screen 
         return true;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <returns></returns>
      public bool ControlChanged()
      {
         // True after any edit since construction. Save does not reset it.
         return this.settingsChanged;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <returns></returns>
      public bool Save()
      {
         // Returns false without writing anything when nothing changed or no settings object is
         // attached.
         if (this.settingsChanged == false)
         {
            return false;
         }
         if (this.PauseSettingsObj == null)
         {
            return false;
         }

         // Name and comment are written on every save, even when only the picture changed.
         this.PauseSettingsObj.TestName = this.nameOfSelectedTestTextBox.Text;
         this.PauseSettingsObj.Comment = this.EditTextBox.Text;
         // With an empty imagePath, the stored MediaPath is left as it was unless the picture was removed.
         if (this.imagePath != "")
         {
            // For example, after Remove and then Insert, imagePath holds the new file and is
            // written here. After Remove alone, imagePath is empty and imageRemoved stores an
            // empty MediaPath.
            this.PauseSettingsObj.MediaPath = this.imagePath;
         }
         else if (this.imageRemoved)
         {
            this.PauseSettingsObj.MediaPath = "";
         }

         // True means the settings object was updated.
         return true;
      }
      
      /// <summary>
      /// 
      /// </summary>
      /// <param name="isReadOnly"></param>
      public void SetReadOnly(bool isReadOnly)
      {
         // Disabling the control also disables every child control, including the name box.
         this.Enabled = !isReadOnly;
      }
       #endregion

      /// <summary>
      /// Locks only the name box and its label. The comment box and picture buttons stay usable
      /// unless SetReadOnly is also called.
      /// </summary>
      public void SetNameReadOnly(bool isReadOnly)
      {
         this.nameOfSelectedTestTextBox.Enabled = !isReadOnly;
         this.label3.Enabled = !isReadOnly;
      }

      /// <summary>
      /// Raised on each change to the name text once a handler is attached, and carries the new
      /// name.
      /// </summary>
      public event NameChangedDelegate NameChanged;

      #region Component Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Only managed disposal releases the designer container; base.Dispose runs in both cases.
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PauseSetupControl));
         this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
         this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
         this.label2 = new ZALNERO.Common.UI.Label();
         this.label1 = new ZALNERO.Common.UI.Label();
         this.EditTextBox = new ZALNERO.Common.UI.RichTextBox();
         this.RemoveButton = new ZALNERO.Common.UI.Button();
         this.InsertButton = new ZALNERO.Common.UI.Button();
         this.pictureBox = new System.Windows.Forms.PictureBox();
         this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
         this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
         this.label3 = new ZALNERO.Common.UI.Label();
         this.groupBox1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         //
         // groupBox1
         //
         this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.TopLeft;
         this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
         this.groupBox1.Controls.Add(this.label2);
         this.groupBox1.Controls.Add(this.label1);
         this.groupBox1.Controls.Add(this.EditTextBox);
         this.groupBox1.Controls.Add(this.RemoveButton);
         this.groupBox1.Controls.Add(this.InsertButton);
         this.groupBox1.Controls.Add(this.pictureBox);
         resources.ApplyResources(this.groupBox1, "groupBox1");
         this.groupBox1.MakeRoomForImage = false;
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.TabStop = false;
         //
         // label2
         //
         resources.ApplyResources(this.label2, "label2");
         this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
         this.label2.BorderWidth = 1F;
         this.label2.Name = "label2";
         this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
         this.label2.SubIndicatorItem01 = true;
         this.label2.SubText = "";
         this.label2.SubTextColor = System.Drawing.Color.DarkGray;
         //
         // label1
         //
         resources.ApplyResources(this.label1, "label1");
         this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
         this.label1.BorderWidth = 1F;
         this.label1.Name = "label1";
         this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
         this.label1.SubIndicatorItem01 = true;
         this.label1.SubText = "";
         this.label1.SubTextColor = System.Drawing.Color.DarkGray;
         //
         // EditTextBox
         //
         resources.ApplyResources(this.EditTextBox, "EditTextBox");
         this.EditTextBox.Name = "EditTextBox";
         this.EditTextBox.TextChanged += new System.EventHandler(this.EditTextBox_TextChanged);
         //
         // RemoveButton
         //
         this.RemoveButton.ImageTransparentColor = System.Drawing.Color.Empty;
         resources.ApplyResources(this.RemoveButton, "RemoveButton");
         this.RemoveButton.Name = "RemoveButton";
         this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
         //
         // InsertButton
         //
         this.InsertButton.ImageTransparentColor = System.Drawing.Color.Empty;
         resources.ApplyResources(this.InsertButton, "InsertButton");
         this.InsertButton.Name = "InsertButton";
         this.InsertButton.Click += new System.EventHandler(this.InsertButton_Click);
         //
         // pictureBox
         //
         this.pictureBox.BackColor = System.Drawing.Color.Transparent;
         resources.ApplyResources(this.pictureBox, "pictureBox");
         this.pictureBox.Name = "pictureBox";
         this.pictureBox.TabStop = false;
         //
         // nameOfSelectedTestTextBox
         //
         this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
         this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
         resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
         this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
         this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
         this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
         this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
         this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
         //
         // tableLayoutPanel1
         //
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         //
         // label3
         //
         resources.ApplyResources(this.label3, "label3");
         this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
         this.label3.BorderWidth = 1F;
         this.label3.Name = "label3";
         this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
         this.label3.SubIndicatorItem01 = true;
         this.label3.SubText = "";
         this.label3.SubTextColor = System.Drawing.Color.DarkGray;
         //
         // PauseSetupControl
         //
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.BackColor = System.Drawing.Color.Transparent;
         this.Controls.Add(this.tableLayoutPanel1);
         resources.ApplyResources(this, "$this");
         this.Name = "PauseSetupControl";
         this.groupBox1.ResumeLayout(false);
         this.groupBox1.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
         this.tableLayoutPanel1.ResumeLayout(false);
         this.ResumeLayout(false);
      }
      #endregion
   }
}
