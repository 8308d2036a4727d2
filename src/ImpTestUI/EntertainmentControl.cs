/*
 * Hosts a Windows Media Player inside a group box as a dockable display-wizard panel, letting the
 * user pick a movie file and keeping its path in the file field. The constructor builds the player
 * only when its COM class is registered; otherwise it shows a message label and takes away the add
 * button and menu items. The chosen path leaves through GetControlSettings and returns through
 * SetControlSettings, Activate loads it into the player and Deactivate unloads it. Most test and
 * session callbacks are empty, so test progress does not affect playback.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Common;
using ZALNERO.Common.UI;
using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using AxWMPLib;
using ImpCommon;

namespace ImpTestUI
{
    public class EntertainmentControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface
    {
        private readonly AxWindowsMediaPlayer axWindowsMediaPlayer1;
        /// <summary>
        /// Full path of the chosen media file, empty until a file is picked or settings are
        /// applied. Activate compares it with the player's URL, and the group box caption shows
        /// only its last path segment.
        /// </summary>
        private String file = "";
        #region Initialization

        
        public EntertainmentControl()
        {
            InitializeComponent();
            Name = ImpConstants.EntertainmentControlName;

            //if it doesn't exist we just show a warning 
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EntertainmentControl));
            // The player is created in code only when the Windows Media Player COM class is
            // registered, so the control can still be built on machines without it (Mono, which
            // cannot activate COM classes, throws instead of answering: not registered either).
            // axWindowsMediaPlayer1 stays null in that case, and every member that uses it must
            // check for null first.
            bool registered = false;
            try { registered = Type.GetTypeFromProgID("WMPlayer.OCX") != null; }
            catch (NotImplementedException) { }
            if (registered)
            {
                this.axWindowsMediaPlayer1 = new AxWindowsMediaPlayer();
                ((ISupportInitialize)(axWindowsMediaPlayer1)).BeginInit();
                this.groupBox1.Controls.Add(this.axWindowsMediaPlayer1);
                resources.ApplyResources(this.axWindowsMediaPlayer1, "axWindowsMediaPlayer1");
                this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
                this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
                ((ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
                this.axWindowsMediaPlayer1.Dock = DockStyle.Fill;
                // With autoStart off, assigning URL in Activate or the icon button loads the file
                // without playing it; playCount 1 plays it once per start.
                axWindowsMediaPlayer1.settings.autoStart = false;
                axWindowsMediaPlayer1.settings.playCount = 1;
                axWindowsMediaPlayer1.Show();
                axWindowsMediaPlayer1.stretchToFit = true;
            }
            else
            {
                // Without a player the add button and menu entries would have nothing to load a
                // file into, so they are taken away and a label with resource text fills the group
                // box instead.
                this.groupBox1.Controls.Remove(this.iconButton1);
                this.menuStrip1.Items.Clear();
                var label = new ZALNERO.Common.UI.Label();

                // Alpha 60 of 255 gives a faint, translucent black border.
                label.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
                label.BorderWidth = 1.0F;

                resources.ApplyResources(label, "labelMediaNotAvailable");
                label.ForeColor = System.Drawing.Color.Black;
                label.Name = "labelMediaNotAvailable";
                label.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.groupBox1.Controls.Add(label);
                label.Dock = DockStyle.Fill;
            }
            // file is still empty at this point, so the caption starts blank.
            this.groupBox1.Text = this.file;
        }

        #endregion

        #region IDockingControl

        /// <summary>
        /// Create and Clone both return a fresh control with an empty file, not a copy of this
        /// control's chosen file.
        /// </summary>
        public System.Windows.Forms.UserControl Create()
        {
            return new EntertainmentControl();
        }

        public System.Windows.Forms.DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        public System.Drawing.Size GetDefaultSize()
        {
            return new System.Drawing.Size(50,100);
        }

        /// <summary>
        /// The menu strip is attached only while the display wizard has the control loaded, so the
        /// add-file menu is offered there; the test list is not used.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            groupBox1.Controls.Add(this.menuStrip1);
        }

        public void UnloadedByDisplayWizard()
        {
            groupBox1.Controls.Remove(this.menuStrip1);
        }

        public IDockingControl Clone()
        {
            return new EntertainmentControl();
        }

        //ok
        public void OnStartTest(int testIndex, int subIndex)
        {}

        //ok
        public void OnDataReady(int p)
        {
        }
        
        //ok
        public void ClearControl(int testIndex, int subIndex)
        {}
        //ok
        public void OnTestDone(int testIndex, int subIndex)
        {}
        //ok
        public void OnSubTestDone(int testIndex)
        {}
        //ok
        public void OnSubTestStart(int testIndex, int subIndex)
        {}
        //ok
        public void OnTestChange(int testIndex)
        {}
        //ok
        public void OnSettingsChanged(int testIndex, int subIndex)
        {}
        //ok
        public void InitializeUsercontrol()
        {}
        //ok
        public void OnClose()
        {}
        //ok
        public void OnChangeSelectedEar(EarSide side)
        {}
        public void Activate(int testIndex)
        {
            // Does nothing when no player exists. The URL is reassigned only when it differs, so
            // activating again with the same file does not reload the media.
            if (axWindowsMediaPlayer1 == null)
                return;
            if (axWindowsMediaPlayer1.URL != this.file)
                axWindowsMediaPlayer1.URL = this.file;
        }
        public void Deactivate()
        {
            if (axWindowsMediaPlayer1 == null)
                return;
            // An empty URL unloads the media, which stops any playback; the next Activate sets the
            // file again.
            axWindowsMediaPlayer1.URL = "";
        }
        public void SetManualMode(bool isManual)
        {}
        public void SendMessageToControls(Object obj)
        {}
        public void DoPause(int testIndex, int subtest, int value)
        {}
        #region ISessionObserver

        public void ShowWarning(int subIndex, string text, int level)
        {}
        public void SetTestIndex(int testIndex)
        {}
        public void ResetSettings()
        {}

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Uses the same dialog settings as iconButton1_Click but only stores the path and caption;
        /// the player receives it at the next Activate.
        /// </summary>
        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog()
            {
                InitialDirectory = Environment.CurrentDirectory,
                DefaultExt = "*.wmv",
                Filter = ImpCommon.Properties.Resources.StringMediaPlayerSetupMovieFiles+" |*.wmv;*.avi;*.mpeg|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true
            };
            // The dialog result is not checked: on cancel FileName is empty, so file is cleared
            // and the caption goes blank.
            openFileDialog1.ShowDialog();
            this.file = openFileDialog1.FileName;
            groupBox1.Text = FileName(this.file);
        }

        /// <summary>
        /// Walks back from the end to the first backslash or slash, prepending each character;
        /// C:\media\clip.wmv gives clip.wmv, a path with no separator comes back whole, and an
        /// empty path gives an empty name.
        /// </summary>
        private static string FileName(string path)
        {
            string name = "";
            for (int i = path.Length-1; i >= 0; i--)
            {
                if (path[i] == '\\' || path[i] == '/')
                    break;
                name = path[i] + name ;
            }
            return name;
        }
        #endregion


        #region Windows Form Designer generated code

        private ZALNERO.Common.UI.GroupBox groupBox1;
        private ZALNERO.Common.UI.IconButton iconButton1;
        private ZALNERO.Common.UI.ToolTip toolTip1;
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem addFileToolStripMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch { }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EntertainmentControl));
            groupBox1 = new ZALNERO.Common.UI.GroupBox();
            iconButton1 = new ZALNERO.Common.UI.IconButton();
            menuStrip1 = new System.Windows.Forms.MenuStrip();
            addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolTip1 = new ZALNERO.Common.UI.ToolTip();
            groupBox1.SuspendLayout();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            groupBox1.Controls.Add(iconButton1);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.MakeRoomForImage = false;
            groupBox1.Name = "groupBox1";
            groupBox1.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.TransparentCaption;
            groupBox1.TabStop = false;
            groupBox1.Resize += new System.EventHandler(this.groupBox1_Resize);
            // 
            // iconButton1
            // 
            resources.ApplyResources(iconButton1, "iconButton1");
            iconButton1.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            iconButton1.Image = ImpCommon.Properties.Resources.plus;
            iconButton1.ImageTransparentColor = System.Drawing.Color.Empty;
            iconButton1.Name = "iconButton1";
            toolTip1.SetToolTip(iconButton1, resources.GetString("iconButton1.ToolTip"));
            iconButton1.Click += new System.EventHandler(this.iconButton1_Click);
            // 
            // toolTip1
            // 
            toolTip1.BackColor = System.Drawing.Color.Transparent;
            toolTip1.OwnerDraw = true;
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {addFileToolStripMenuItem});
            resources.ApplyResources(menuStrip1, "menuStrip1");
            menuStrip1.Name = "menuStrip1";
            toolTip1.SetToolTip(menuStrip1, resources.GetString("menuStrip1.ToolTip"));
            // 
            // addFileToolStripMenuItem
            // 
            addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            resources.ApplyResources(addFileToolStripMenuItem, "addFileToolStripMenuItem");
            addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // EntertainmentControl
            // 
            AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            Controls.Add(groupBox1);
            resources.ApplyResources(this, "$this");
            Name = "EntertainmentControl";
            groupBox1.ResumeLayout(false);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Reached only when the player exists, since the constructor removes this button
        /// otherwise; unlike the menu item it loads the chosen file into the player at once.
        /// </summary>
        private void iconButton1_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = Environment.CurrentDirectory;
            openFileDialog1.DefaultExt = "*.wmv";
            openFileDialog1.Filter = ImpCommon.Properties.Resources.StringMediaPlayerSetupMovieFiles+" |*.wmv;*.avi;*.mpeg|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.ShowDialog();
            this.file = openFileDialog1.FileName;
            this.axWindowsMediaPlayer1.URL = this.file;
            groupBox1.Text = FileName(this.file);
        }

        #endregion

        private void groupBox1_Resize(object sender, EventArgs e)
        {
            // Keeps the 15 by 15 button near the top-right corner: for a control 200 pixels wide
            // it sits at x 170, y 10.
            iconButton1.Bounds = new System.Drawing.Rectangle(this.Width - 30, 10, 15, 15);
        }

        public void SetControlSettings(ControlSettings settings)
        {
            try
            {
                // A settings object of another type throws InvalidCastException here, which is
                // caught below so the current file and caption stay unchanged. The new path
                // reaches the player only at the next Activate.
                EntertainmentControlSettings set = (EntertainmentControlSettings)settings;
                file = set.file;
                groupBox1.Text = FileName(this.file);
            }
            catch (InvalidCastException) { }
        }

        /// <summary>
        /// Only the file path is saved, which is exactly what SetControlSettings reads back.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            var set = new EntertainmentControlSettings();
            set.file = this.file;
            return set;
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {

        }
    }
}
