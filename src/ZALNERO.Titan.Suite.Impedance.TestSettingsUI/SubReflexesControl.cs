/*
 * Manages an editable, scrolling list of reflex rows, each a ReflexLineControl held directly in
 * scrollPanelReflexes, whose Controls collection is the only store of the rows. Settings such as
 * increase level, ipsi support and column visibility are pushed to every existing row when set.
 * The visibility and ipsi values are also kept in fields so AddRow can apply them to rows created
 * later. The add and remove buttons change the rows, lay them out top to bottom and then raise
 * SettingsChanged, and a change reported by a row raises it too. ReflexSettingsList converts
 * between the rows and SubReflexSettings objects in both directions.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// A control for handling subreflexes for impedance test.
    /// </summary>
    public class SubReflexesControl : IaUserControl
    {
        private bool canMeasureIpsi;
        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.Label autoLabel;
        private ZALNERO.Common.UI.Label stopLevelLabel;
        private ZALNERO.Common.UI.Label startLevelLabel;
        private ZALNERO.Common.UI.Label stimulusLabel;
        private ZALNERO.Common.UI.Label outputLabel;
        private ZALNERO.Common.UI.Button removeReflexButton;
        private ZALNERO.Common.UI.Button addReflexButton;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.Panel scrollPanelReflexes;
        private ZALNERO.Common.UI.Label labelSelected;
        /// <summary>
        /// Always true, so InvokeSettingsChanged is gated only on whether anyone has subscribed.
        /// </summary>
        private readonly bool sendSettingChanged = true;
        /// <summary>
        /// Used only when a row is created without settings; rows built from SubReflexSettings do
        /// not receive it at creation.
        /// </summary>
        private int increaselevel = 5;
        /// <summary>
        /// The getter of ReflexSettingsList clears and refills this same instance, so a list
        /// returned earlier changes on the next read. The setter stores the caller's list here.
        /// </summary>
        private List<SubReflexSettings> subReflexSettingsList = new List<SubReflexSettings>();
        public delegate void SettingsChangedHandler();

        public event SettingsChangedHandler SettingsChanged;

        public TestType Testtype { get; set; } = TestType.IRT;

        /// <summary>
        /// Gets or sets IncreaseLevel. When setting all the lines in control scrollPanelReflexes are updated.
        /// </summary>
        public int IncreaseLevel
        {
            get
            {
                return increaselevel;
            }

            set
            {
                // Existing rows are updated here; rows added later take the value through the
                // ReflexLineControl constructor in AddRow.
                increaselevel = value;
                foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
                {
                    control.IncreaseLevel = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ipsi is supported.
        /// </summary>
        public bool CanMeasureIpsi
        {
            get
            {
                return canMeasureIpsi;
            }

            set
            {
                // Assigned before RemoveInvalidEntries runs, because that method checks
                // CanMeasureIpsi and does nothing while it is still true.
                canMeasureIpsi = value;
                if (!value)
                {
                    // Ipsi rows are removed first, so the loop below updates only the rows that
                    // remain.
                    RemoveInvalidEntries();
                }

                foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
                {
                    control.CanMeasureIpsi = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether at least one reflex line exists.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // True with one or more rows, whatever their content.
                return scrollPanelReflexes.Controls.Count > 0;
            }
        }

        /// <summary>
        /// Remembered so AddRow can give new rows the current visibility.
        /// </summary>
        private bool stopLevelVisible = true;
        private bool startStopLevelVisible = true;

        public SubReflexesControl()
        {
            InitializeComponent();
            // Empties the panel after the designer setup, so its Controls collection holds nothing
            // but the rows this control adds.
            scrollPanelReflexes.Controls.Clear();
            UpdateResources();
        }

        private void UpdateResources()
        {
            labelSelected.Text = ImpCommon.Properties.Resources.StringReflexSetupSelected;
            autoLabel.Text = ImpCommon.Properties.Resources.StringReflexSetupAuto;
            outputLabel.Text = ImpCommon.Properties.Resources.StringReflexSetupOutput;
            stimulusLabel.Text = ImpCommon.Properties.Resources.StringStimulus;
            startLevelLabel.Text = ImpCommon.Properties.Resources.StringReflexSetupStartLevel;
            stopLevelLabel.Text = ImpCommon.Properties.Resources.StringReflexSetupStopLevel;

            addReflexButton.Text = Resources.StringAdd;
            removeReflexButton.Text = Resources.StringRemove;
        }

        /// <summary>
        /// Sets a value indicating which ReflexLines should update level increase
        /// </summary>
        public bool Initializing
        {
            // Forwarded to the current rows only and not stored, so rows added afterwards do not
            // receive it.
            set
            {
                foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
                {
                    control.Initializing = value;
                }
            }
        }

        /// <summary>
        /// Sets a value indicating whether stoplevel is visible
        /// </summary>
        public bool StopLevelVisible
        {
            set
            {
                foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
                {
                    control.StopLevelVisible = value;
                }

                // StartStopLevelVisible also writes stopLevelLabel.Visible, so whichever of the
                // two setters runs last decides that label.
                stopLevelLabel.Visible = value;

                stopLevelVisible = value;
            }
        }

        /// <summary>
        /// Hide the start / stop levels for EZtest.
        /// </summary>
        public bool StartStopLevelVisible
        {
            get
            {
                return startStopLevelVisible;
            }

            set
            {
                foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
                {
                    control.StartStopLevelVisible = value;
                }

                stopLevelLabel.Visible = value;
                startLevelLabel.Visible = value;

                startStopLevelVisible = value;
            }
        }

        public void UpdateOutputComboBox()
        {
            // Re-sends the current ipsi support to every row without removing any ipsi rows,
            // unlike the CanMeasureIpsi setter.
            foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
            {
                control.CanMeasureIpsi = CanMeasureIpsi;
            }
        }

        /// <summary>
        /// If not CanMeasureIpsi (=> inValid => ok button is diabled method will remove output ipsi entries, in case they are in the tablelist.
        /// </summary>
        private void RemoveInvalidEntries()
        {
            if (!CanMeasureIpsi)
            {
                // Rows are collected first and removed afterwards, so the Controls collection is
                // not changed while it is being enumerated.
                List<ReflexLineControl> ipsiList = new List<ReflexLineControl>();
                foreach (ReflexLineControl reflexLine in scrollPanelReflexes.Controls)
                {
                    if (reflexLine.Output == Output.Ipsi)
                    {
                        ipsiList.Add(reflexLine);
                    }
                }

                foreach (ReflexLineControl reflexLine in ipsiList)
                {
                    // Handlers are detached so a removed row can no longer update the remove
                    // button or raise SettingsChanged.
                    reflexLine.OnCheckedChanged -= Reflexline_OnCheckedChanged;
                    reflexLine.TestPropertyChangedEvent -= ReflexlineOnTestPropertyChangedEvent;
                    scrollPanelReflexes.Controls.Remove(reflexLine);
                }

                RePositionLines();
                UpdateRemoveButton();
                // Raised even when no ipsi row was found.
                InvokeSettingsChanged();
            }
        }

        private void InvokeSettingsChanged()
        {
            if (SettingsChanged != null && sendSettingChanged)
            {
                SettingsChanged();
            }
        }

        private void RePositionLines()
        {
            // Resets the scroll first because child locations in a scrolled panel are relative to
            // the visible area; at the origin, row i sits at y = i times LineHeight, for example
            // 0, LineHeight and 2 times LineHeight for three rows.
            scrollPanelReflexes.AutoScrollPosition = new Point(0, 0);
            int count = 0;
            foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
            {
                control.Location = new Point(0, count++ * ReflexLineControl.LineHeight);
            }
        }

        private void AddReflexButton_Click(object sender, System.EventArgs e)
        {
            // Clicks with a mouse button other than left are ignored. Plain EventArgs, as sent by
            // a keyboard-triggered click, and subclasses of MouseEventArgs fail the exact type
            // check and go through.
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                MouseEventArgs mouseEvent = (MouseEventArgs)e;

                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            AddRow();
            InvokeSettingsChanged();
        }

        /// <summary>
        /// Adds a reflex line.
        /// </summary>
        /// <param name="settings">with settings.</param>
        private void AddRow(SubReflexSettings settings = null)
        {
            // With no settings the new row starts from the current IncreaseLevel; otherwise it is
            // built from the given settings.
            ReflexLineControl reflexLine = settings == null ? new ReflexLineControl(IncreaseLevel) : new ReflexLineControl(settings);

            reflexLine.CanMeasureIpsi = CanMeasureIpsi;
            reflexLine.StartStopLevelVisible = startStopLevelVisible;
            reflexLine.StopLevelVisible = stopLevelVisible;

            // Puts the row below the current ones before it is added; RePositionLines below then
            // sets the final positions for all rows.
            int topPos = scrollPanelReflexes.Controls.Count * reflexLine.Height;
            reflexLine.Location = new Point(0, topPos);
            reflexLine.OnCheckedChanged += Reflexline_OnCheckedChanged;

            reflexLine.TestPropertyChangedEvent += ReflexlineOnTestPropertyChangedEvent;
            scrollPanelReflexes.Controls.Add(reflexLine);
            this.SuspendLayout();
            RePositionLines();
            // After RePositionLines has reset the scroll to the origin, the row's Location is its
            // offset in the panel, so this scrolls the new row into view.
            scrollPanelReflexes.AutoScrollPosition = reflexLine.Location;
            this.ResumeLayout();
        }

        private void ReflexlineOnTestPropertyChangedEvent(object sender, System.EventArgs eventArgs)
        {
            InvokeSettingsChanged();
        }

        private void Reflexline_OnCheckedChanged()
        {
            UpdateRemoveButton();
        }

        private void removeReflexButton_Click(object sender, System.EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                MouseEventArgs mouseEvent = (MouseEventArgs)e;

                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            List<ReflexLineControl> removeList = new List<ReflexLineControl>();
            foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
            {
                // Every checked row is removed in one click.
                if (control.Checked)
                {
                    removeList.Add(control);
                }
            }

            foreach (ReflexLineControl reflexLine in removeList)
            {
                reflexLine.OnCheckedChanged -= Reflexline_OnCheckedChanged;
                reflexLine.TestPropertyChangedEvent -= ReflexlineOnTestPropertyChangedEvent;
                scrollPanelReflexes.Controls.Remove(reflexLine);
            }

            RePositionLines();
            // No checked rows remain after the removal, so this disables the button.
            UpdateRemoveButton();
            InvokeSettingsChanged();
        }

        /// <summary>
        /// RemovePanel Button should only be enabled when at least reflexsetup is checked.
        /// </summary>
        private void UpdateRemoveButton()
        {
            // Stops at the first checked row; with no rows, or none checked, the button is
            // disabled.
            foreach (ReflexLineControl reflexLine in scrollPanelReflexes.Controls)
            {
                if (reflexLine.Checked)
                {
                    removeReflexButton.Enabled = true;
                    return;
                }
            }

            removeReflexButton.Enabled = false;
        }

        /// <summary>
        /// Gets or sets a list of all subreflexes for the test.
        /// </summary>
        internal List<SubReflexSettings> ReflexSettingsList
        {
            get
            {
                subReflexSettingsList.Clear();
                foreach (ReflexLineControl control in scrollPanelReflexes.Controls)
                {
                    // The constructor flag is true for EZtest, or when the row shows its start and
                    // stop levels.
                    SubReflexSettings subSettings = new SubReflexSettings(Testtype == TestType.EZtest || control.StartStopLevelVisible)
                    {
                        AutoRun = control.AutoStart,
                        Output = control.Output,
                        Stimulus = control.Stimulus,
                        StartLevel = control.StartLevel,
                        StopLevel = control.StopLevel
                    };

                    if (Testtype == TestType.EZtest)
                    {
                        // For EZtest the stop level is overwritten with the start level, so both
                        // hold the same value.
                        subSettings.StopLevel = control.StartLevel;
                    }
                    
                    subReflexSettingsList.Add(subSettings);
                }

                return subReflexSettingsList;
            }

            set
            {
                subReflexSettingsList = value;
                // Rows are rebuilt from the given list; unlike the add button, this path does not
                // raise SettingsChanged.
                scrollPanelReflexes.Controls.Clear();
                foreach (SubReflexSettings subReflexSettings in subReflexSettingsList)
                {
                    AddRow(subReflexSettings);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the remove and add buttons sit in column 0, the header labels in panel1 at
        /// column 1 row 0, and the row panel at column 1 row 1, spanning two rows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubReflexesControl));
            tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            removeReflexButton = new ZALNERO.Common.UI.Button();
            addReflexButton = new ZALNERO.Common.UI.Button();
            panel1 = new ZALNERO.Common.UI.Panel();
            labelSelected = new ZALNERO.Common.UI.Label();
            outputLabel = new ZALNERO.Common.UI.Label();
            stimulusLabel = new ZALNERO.Common.UI.Label();
            startLevelLabel = new ZALNERO.Common.UI.Label();
            autoLabel = new ZALNERO.Common.UI.Label();
            stopLevelLabel = new ZALNERO.Common.UI.Label();
            scrollPanelReflexes = new ZALNERO.Common.UI.Panel();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(removeReflexButton, 0, 2);
            tableLayoutPanel1.Controls.Add(addReflexButton, 0, 1);
            tableLayoutPanel1.Controls.Add(panel1, 1, 0);
            tableLayoutPanel1.Controls.Add(scrollPanelReflexes, 1, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // removeReflexButton
            // 
            resources.ApplyResources(removeReflexButton, "removeReflexButton");
            removeReflexButton.ImageTransparentColor = Color.Empty;
            removeReflexButton.Name = "removeReflexButton";
            removeReflexButton.Click += removeReflexButton_Click;
            // 
            // addReflexButton
            // 
            resources.ApplyResources(addReflexButton, "addReflexButton");
            addReflexButton.ImageTransparentColor = Color.Empty;
            addReflexButton.Name = "addReflexButton";
            addReflexButton.Click += AddReflexButton_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(labelSelected);
            panel1.Controls.Add(outputLabel);
            panel1.Controls.Add(stimulusLabel);
            panel1.Controls.Add(startLevelLabel);
            panel1.Controls.Add(autoLabel);
            panel1.Controls.Add(stopLevelLabel);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // labelSelected
            // 
            this.labelSelected.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSelected.BorderWidth = 1F;
            resources.ApplyResources(this.labelSelected, "labelSelected");
            this.labelSelected.Name = "labelSelected";
            this.labelSelected.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSelected.SubIndicatorItem01 = true;
            this.labelSelected.SubText = "";
            this.labelSelected.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // outputLabel
            // 
            this.outputLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.outputLabel.BorderWidth = 1F;
            resources.ApplyResources(this.outputLabel, "outputLabel");
            this.outputLabel.Name = "outputLabel";
            this.outputLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.outputLabel.SubIndicatorItem01 = true;
            this.outputLabel.SubText = "";
            this.outputLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stimulusLabel
            // 
            this.stimulusLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stimulusLabel.BorderWidth = 1F;
            resources.ApplyResources(this.stimulusLabel, "stimulusLabel");
            this.stimulusLabel.Name = "stimulusLabel";
            this.stimulusLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusLabel.SubIndicatorItem01 = true;
            this.stimulusLabel.SubText = "";
            this.stimulusLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // startLevelLabel
            // 
            this.startLevelLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.startLevelLabel.BorderWidth = 1F;
            resources.ApplyResources(this.startLevelLabel, "startLevelLabel");
            this.startLevelLabel.Name = "startLevelLabel";
            this.startLevelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.startLevelLabel.SubIndicatorItem01 = true;
            this.startLevelLabel.SubText = "";
            this.startLevelLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // autoLabel
            // 
            this.autoLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.autoLabel.BorderWidth = 1F;
            resources.ApplyResources(this.autoLabel, "autoLabel");
            this.autoLabel.Name = "autoLabel";
            this.autoLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.autoLabel.SubIndicatorItem01 = true;
            this.autoLabel.SubText = "";
            this.autoLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stopLevelLabel
            // 
            this.stopLevelLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stopLevelLabel.BorderWidth = 1F;
            resources.ApplyResources(this.stopLevelLabel, "stopLevelLabel");
            this.stopLevelLabel.Name = "stopLevelLabel";
            this.stopLevelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stopLevelLabel.SubIndicatorItem01 = true;
            this.stopLevelLabel.SubText = "";
            this.stopLevelLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // scrollPanelReflexes
            // 
            resources.ApplyResources(scrollPanelReflexes, "scrollPanelReflexes");
            scrollPanelReflexes.Name = "scrollPanelReflexes";
            tableLayoutPanel1.SetRowSpan(scrollPanelReflexes, 2);
            // 
            // SubReflexesControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            Name = "SubReflexesControl";
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
