/*
 * Hosts a report editor inside a captioned group box so a free-text comment can sit in a docked
 * test display and be saved with its settings. The display wizard and the test session drive it
 * only through its interface methods. Load, Activate, Unload and Deactivate switch the editor's
 * Closing flag. InitializeUsercontrol empties the text, and SetControlSettings and
 * GetControlSettings carry the editor's DocumentText in and out of a CommentControlSettings
 * object. Most session callbacks are empty and leave the comment untouched.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using ZALNERO.Common.DisplayWizard;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ImpCommon;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using HelperClasses = ZALNERO.Common.DisplayWizard.HelperClasses;

#endregion

namespace ImpTestUI
{
    public class CommentControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface
    {
        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.GroupBox groupBox1;
        private ZALNERO.Common.Report.Editor editor;

        /// <summary>
        /// Runs the designer setup first and then overrides several of its values, so every
        /// assignment here must stay after InitializeComponent.
        /// </summary>
        public CommentControl()
        {
            InitializeComponent();
            // Replaces the "CommentControl" name assigned in InitializeComponent with the shared
            // constant.
            this.Name = ImpCommon.ImpConstants.CommentControlName;
            this.Dock = DockStyle.Top;
            // InitializeComponent turns saving and template loading on; these lines turn both off
            // again, so the comment can only be typed.
            this.editor.CanSave = false;
            this.editor.CanLoadTemplate = false;
            this.UpdateResources();
        }

        /// <summary>
        /// Sets the caption from the shared resource strings at run time, replacing whatever
        /// ApplyResources gave the group box.
        /// </summary>
        private void UpdateResources()
        {
            this.groupBox1.Text = ImpCommon.Properties.Resources.Comment;
        }

        #region IDockingControl Members

        /// <summary>
        /// Creation Function
        /// </summary>
        /// <returns>IDockingControl a new instance of this display/tests</returns>
        public UserControl Create()
        {
            // Returns a fresh control with an empty comment; the current text is not carried over,
            // and Clone does the same.
            return new CommentControl();
        }

        /// <summary>
        /// Gets the docking style of the display/tests
        /// </summary>
        /// <returns>DockStyle</returns>
        public DockStyle GetDockStyle()
        {
            // Returns the Dock value, which the constructor sets to Top.
            return base.Dock;
        }


        /// <summary>
        /// Gets the default size of the display/tests
        /// </summary>
        /// <returns>Size</returns>
        public Size GetDefaultSize()
        {
            return new Size(100, 20);
        }

        public void LoadedByDisplayWizard(List<HelperClasses.TestEntry> testes)
        {
            // Closing is set false here and in Activate, and true in UnloadedByDisplayWizard and
            // Deactivate, so it tracks whether the control is in use.
            this.editor.Closing = false;
        }

        public void UnloadedByDisplayWizard()
        {
            this.editor.Closing = true;
        }

        public ZALNERO.Common.DisplayWizard.Interfaces.IDockingControl Clone()
        {
            return new CommentControl();
        }

        #endregion



        #region ISessionObserver members

        public void OnStartTest(int testIndex, int subIndex) { }
        public void OnDataReady(int p) { }
        public void OnTestDone(int testIndex, int subIndex) { }
        public void OnTestChange(int testIndex) { }
        public void OnSettingsChanged(int testIndex, int subIndex) { }
        public void OnSubTestDone(int testIndex) { }
        public void OnSubTestStart(int testIndex, int subIndex) { }

        public void InitializeUsercontrol()
        {
            if (this.editor != null)
            {
                // Empties the typed comment when the suite resets the control.
                this.editor.Clear();
            }
        }

        public void OnClose() { }
        public void ClearControl(int testIndex, int subIndex) { }


        #endregion

        #region ControlTransferInterface Members

        /// <summary>
        /// Called by suite when the ears have been switched.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side) { }

        public void Activate(int testIndex)
        {
            this.editor.Closing = false;

        }

        public void Deactivate()
        {
            this.editor.Closing = true;
        }

        public void SetManualMode(bool isManual) { }
        public void SendMessageToControls(object obj) { }
        public void DoPause(int testIndex, int subtest, int value) { }
        public void ShowWarning(int subIndex, string text, int level) { }
        public void SetTestIndex(int testIndex) { }
        public void ResetSettings() { }

        public void SetControlSettings(ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlSettings settings)
        {
            try
            {
                // A settings object of any other type throws InvalidCastException, which is caught
                // below, so the editor keeps its current text unchanged.
                ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.CommentControlSettings commentSettings = (ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.CommentControlSettings)(settings);
                this.editor.DocumentText = commentSettings.Text;
            }
            catch (InvalidCastException) { }
        }

        public ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlSettings GetControlSettings()
        {
            // Builds a new settings object on each call that holds only the editor text, so
            // passing it back to SetControlSettings restores the same comment.
            return new CommentControlSettings()
            {
                Text = this.editor.DocumentText
            };
        }
        #endregion

        /// <summary>
        /// keyData carries modifier bits, so only the bare keys listed match. Space, Return, A, M,
        /// L, R, T and P go to ProcessDialogKey instead of the base command-key handling. Shift+A
        /// is Keys.A | Keys.Shift, so it falls through to the base call.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 appeared to the TestForm as we typed something using the keyboard.
            if ((keyData == Keys.Space) || (keyData == Keys.Return) || (keyData == Keys.A) || (keyData == Keys.M)
                || (keyData == Keys.L) || (keyData == Keys.R) || (keyData == Keys.T) || (keyData == Keys.P))
            {
                return ProcessDialogKey(keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        public void OnPressureMeasurementReady(int testIndex, int subIndex) { }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The try covers both the container disposal and the base Dispose, so an exception
            // from either is swallowed.
            try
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
            catch { } // Prevent app crash at the end that happens sometimes, we are closing anyway.
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentControl));
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.editor = new ZALNERO.Common.Report.Editor();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.Yes;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.editor);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.StandardWithFullRound;
            this.groupBox1.TabStop = false;
            // 
            // editor
            // 
            this.editor.BodyHtml = null;
            this.editor.BodyText = null;
            this.editor.CanLoadTemplate = true;
            this.editor.CanSave = true;
            this.editor.DataChanged = false;
            resources.ApplyResources(this.editor, "editor");
            this.editor.DocumentText = resources.GetString("editor.DocumentText");
            this.editor.EditorBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.editor.EditorForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.editor.FontSize = ZALNERO.Common.Report.FontSize.XSmall;
            this.editor.Name = "editor";
            // 
            // CommentControl
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "CommentControl";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
