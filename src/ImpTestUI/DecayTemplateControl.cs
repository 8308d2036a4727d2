/*
 * A WinForms user control that shows a decay graph and its stimulus, level, pressure and decay
 * readouts. It arranges them in one of three layouts, picked from the size of its display area.
 * Each value setter writes the same text into two labels: one in the full rows and one in the
 * compact table. In the Small layout, the graph title is built from the compact labels' text. The
 * value setters except SetStimulusText re-post themselves to the UI thread. Graph work is
 * forwarded to the GeneralReflexGraph that the constructor builds. The constructor never calls
 * ResizeControl, so the host must call it for the rows to follow the control's size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ImpCommon.Properties;
using Label = ZALNERO.Common.UI.Label;

namespace ImpTestUI
{
    /// <summary>
    /// Panel showing the decay graph and its stimulus, level, pressure and decay values, with one
    /// of three layouts chosen from the display area's size.
    /// </summary>
    public class DecayTemplateControl : UserControl
    {
        #region Members

        /// <summary>
        /// These thresholds are compared with DisplayRectangle.Size in GetControlSize. Because Size
        /// is a struct, the constructor can set Width and Height on the fields directly.
        /// </summary>
        private Size minLarge, minMedium, minSmall;
        /// <summary>
        /// This stays null until SetStimulusSmallFormat is called. StringBuilder.Append with a null
        /// string adds nothing, so the title then has no text between the stimulus and the
        /// following space.
        /// </summary>
        private string outputSmallFormat;
        /// <summary>
        /// Every value setter appends this to its text. Large and Medium also use it as the graph
        /// title in place of the Small title.
        /// </summary>
        private const string Space = @" ";

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Dispose disposes this graph and sets it to null, so none of the methods that forward to
        /// it may be called after Dispose.
        /// </summary>
        private GeneralReflexGraph GRG;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Label DecayValueLabel;
        private ZALNERO.Common.UI.Label DecayValueText;
        private ZALNERO.Common.UI.Label stimulusLabel;
        private ZALNERO.Common.UI.Label stimulusText;
        private ZALNERO.Common.UI.Label PressureLabel;
        private ZALNERO.Common.UI.Label PressureText;
        private ZALNERO.Common.UI.Label leveText;
        private ZALNERO.Common.UI.Label levelLabel;
        /// <summary>
        /// This is the compact value table in row 3 of tableLayoutPanel1. ResizeControl makes it
        /// visible only in the Medium layout.
        /// </summary>
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
        private ZALNERO.Common.UI.Label PressuteLabel2;
        private ZALNERO.Common.UI.Label Decaylabel2;
        private ZALNERO.Common.UI.Label StimulusLabelText2;
        private ZALNERO.Common.UI.Label PressureLabelValue2;
        private ZALNERO.Common.UI.Label DecayLabelValue2;
        private ZALNERO.Common.UI.Label StimulusLabelValue2;
        private ZALNERO.Common.UI.Label LevelLabelValue2;
        private ZALNERO.Common.UI.Label labelLevelText1;
        private ZALNERO.Common.UI.Label labelPressure2;
        private ZALNERO.Common.UI.Label DecayText1;
        private ZALNERO.Common.UI.Label stimulusLabelText1;
        private ZALNERO.Common.UI.Label LevelLabel2;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel3;
        private ZALNERO.Common.UI.Label PresurreLabel2;
        private ZALNERO.Common.UI.Label LatencyLabel2;
        private ZALNERO.Common.UI.ToolTip toolTip1;

        /// <summary>
        /// These delegates let a setter queue a call to itself through BeginInvoke. UpdateEditBox
        /// is shared by the decay, level and pressure setters.
        /// </summary>
        private delegate string GetGraphTitleDelegate();
        private delegate void SetStimulusValueDelegate(string text);
        private delegate void UpdateEditBox(string text);

        #endregion


        public DecayTemplateControl()
        {
            GRG?.Dispose();
            // The graph is built in code rather than by the designer, so it is placed into the
            // table by hand further down.
            GRG = new GeneralReflexGraph { Dock = DockStyle.Fill, IsDecay = true, Margin = new Padding(0) };
            
            // This builds the panel, both tables and every label. The resource manager applies
            // their sizes, docking and captions here.
            InitializeComponent();

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);


            // This has to follow InitializeComponent, because tableLayoutPanel1 does not exist
            // before that call. The graph spans all four columns of row 0.
            tableLayoutPanel1.Controls.Add(GRG, 0, 0);
            tableLayoutPanel1.SetColumnSpan(GRG, 4);

            // Only minSmall and minLarge decide the layout in GetControlSize. Changing minMedium
            // has no effect on which layout is chosen.
            minLarge.Width = 280;
            minLarge.Height = 400;
            minMedium.Width = 210;
            minMedium.Height = 240;
            minSmall.Width = 210;
            minSmall.Height = 240;
            // At 155x125 the control starts below minSmall, so it stays in the Small layout until
            // it is resized.
            Size = new Size(155, 125);


            // This overwrites the captions set by ApplyResources in InitializeComponent, so
            // resource strings are the only source of these texts.
            UpdateResources();
        }
        /// <summary>
        /// This sets the full-row captions from the long resource strings and the compact-table
        /// captions from the short ones. The value labels are left untouched.
        /// </summary>
        private void UpdateResources()
        {
            leveText.Text = Resources.StringDecayControlLevel;
            PressureText.Text = Resources.stringPressuredaPa;
            stimulusText.Text = Resources.StringStimulus;
            DecayValueText.Text = Resources.StringDecayControlValue;

            labelLevelText1.Text = Resources.StringDecayControlLevelShort;
            labelPressure2.Text = Resources.StringPressureShort;
            stimulusLabelText1.Text = Resources.StringStimulusShort;
            DecayText1.Text = Resources.StringDecayControlDecayValueShort;
        }
        public void InitGraphToolTip()
        {
            // The tooltip gets the same text as the Small-layout title. Off the UI thread
            // GetGraphTitle returns an empty string, so the tooltip would be empty.
            GRG.GraphToolTip = GetGraphTitle();
        }

        #region methods

        /// <summary>
        /// This does not marshal to the UI thread, so it must be called on the UI thread.
        /// </summary>
        public void SetStimulusText(string text)
        {
            // The full caption keeps the resource prefix, and the compact caption shows only the
            // given text.
            stimulusText.Text = Resources.StringStimulus + Space + text;
            StimulusLabelText2.Text = text;
        }


        /// <summary>
        /// The stored text is inserted right after the stimulus value in the small-layout title.
        /// </summary>
        public void SetStimulusSmallFormat(string text)
        {
            outputSmallFormat = text;
        }

        /// <summary>
        /// Like the other value setters, this re-posts itself to the UI thread with BeginInvoke.
        /// When called from a worker thread it returns before the labels change.
        /// </summary>
        public void SetStimulusValue(string text)
        {
            if (InvokeRequired)
            {
                SetStimulusValueDelegate tDelegate = SetStimulusValue;
                // BeginInvoke needs the control's window handle to exist, so these setters can
                // only be called from a worker thread after the handle has been created.
                BeginInvoke(tDelegate, text);
                return;
            }

            // The stimulus setter never rebuilds the graph title. A new stimulus reaches the Small
            // title only on the next decay or level update, or on ResizeControl.
            stimulusLabel.Text = text + Space;
            StimulusLabelValue2.Text = text + Space;
        }

        public void SetDecayValue(string text)
        {
            if (InvokeRequired)
            {
                UpdateEditBox tDelegate = SetDecayValue;
                BeginInvoke(tDelegate, text);
                return;
            }
            // This exact string empties both decay labels instead of showing a number. Any other
            // text is shown with a trailing space.
            if (text == "32700")
            {
                DecayValueLabel.Text = "";
                DecayLabelValue2.Text = "";
            }
            else
            {
                DecayValueLabel.Text = text + Space;
                DecayLabelValue2.Text = text + Space;
            }

            // The title is rebuilt only in the Small layout with ShowTitle set, and cleared
            // otherwise. It is rebuilt after the labels change because GetGraphTitle reads their
            // text.
            if (GetControlSize() == TitanControlSize.Small && ShowTitle)
                GRG.SetGraphTitle(GetGraphTitle());
            else
                GRG.SetGraphTitle(@"");
        }

        public void SetLevelValue(string text)
        {
            if (InvokeRequired)
            {
                UpdateEditBox tDelegate = SetLevelValue;
                BeginInvoke(tDelegate, text);
                return;
            }
            levelLabel.Text = text + Space;
            LevelLabelValue2.Text = text + Space;
            // The title rule is the same as in SetDecayValue, so a level change also refreshes the
            // Small title.
            if (GetControlSize() == TitanControlSize.Small && ShowTitle)
                GRG.SetGraphTitle(GetGraphTitle());
            else
                GRG.SetGraphTitle(@"");
        }

        public void SetPressureValue(string text)
        {
            if (InvokeRequired)
            {
                UpdateEditBox tDelegate = SetPressureValue;
                BeginInvoke(tDelegate, text);
                return;
            }
            // Pressure does not rebuild the title either. In Small, the title keeps the old
            // pressure until another setter or ResizeControl rebuilds it.
            PressureLabel.Text = text + Space;
            PressureLabelValue2.Text = text + Space;
        }

        /// <summary>
        /// The labels are recoloured before the graph is told about the new side.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            ChangeLabelsColor(side);
            GRG.OnChangeSelectedEar(side);
        }

        /// <summary>
        /// This changes the graph's display mode and repaints, whereas SetDecayTestDuration
        /// re-initialises the graph instead.
        /// </summary>
        public void OnSettingsChanged(int tD)
        {
            GRG.DecayTestDuration = tD;
            GRG.ChangeGraphDisplayMode();
            Refresh();
        }

        private void ChangeLabelsColor(EarSide side)
        {
            // Side 0 gives red, and any other side gives blue. Both the full and compact value
            // labels follow the same colour.
            Color tColor = side == 0 ? Color.Red : Color.Blue;
            PressureLabel.ForeColor = tColor;
            levelLabel.ForeColor = tColor;
            DecayValueLabel.ForeColor = tColor;
            stimulusLabel.ForeColor = tColor;

            StimulusLabelValue2.ForeColor = tColor;
            PressureLabelValue2.ForeColor = tColor;
            LevelLabelValue2.ForeColor = tColor;
            DecayLabelValue2.ForeColor = tColor;
        }

        /// <summary>
        /// The test data is passed on to the graph unchanged. This control keeps none of it.
        /// </summary>
        public void SendMessageToControls(ReflexTestDataInfo rtdi)
        {
            GRG.SendMessageToControls(rtdi);
        }

        /// <summary>
        /// The graph is cleared before the new curves are handed over.
        /// </summary>
        public void UpdateCurves(List<XYPoint> newReflexCurve, List<XYPoint> newRStimulusCurve, EarSide side)
        {
            Clear();
            GRG.UpdateCurves(newReflexCurve, newRStimulusCurve, side);
        }

        /// <summary>
        /// Only the graph's curves are cleared. The value labels keep their last text.
        /// </summary>
        public void Clear()
        {
            GRG.Clear();
        }

        public void UpdateUi()
        {
            GRG.UpdateUi();
        }

        /// <summary>
        /// Unlike OnSettingsChanged, this does not call Refresh. Repainting is left to the graph or
        /// to the caller.
        /// </summary>
        public void SetDecayTestDuration(int testDuration)
        {
            GRG.DecayTestDuration = testDuration;
            GRG.InitGraph();
        }

        /// <summary>
        /// This only sets the graph flag. Nothing here repaints, so the change shows on the graph's
        /// next redraw or after InvalidateAll.
        /// </summary>
        public void SetDisplayPositive(bool value)
        {
            GRG.DisplayPositive = value;
        }

        /// <summary>
        /// This likewise only sets the flag. It takes effect when the graph next draws.
        /// </summary>
        public void SetDisplayAs_0_15(bool value)
        {
            GRG.DisplayAs_0_15 = value;
        }

        #endregion

        /// <summary>
        /// Rows 1 and 2 hold the full labels and row 3 holds the compact table. Large shows the
        /// full rows, Medium shows only the compact row, and Small hides every row and moves the
        /// values into the graph title.
        /// </summary>
        public void ResizeControl()
        { 
            // Layout is suspended so that the three row-height changes and the visibility change
            // are applied together, not as separate passes.
            SuspendLayout();
            switch (GetControlSize())
            {
                case TitanControlSize.Large:
                    {
                        tableLayoutPanel1.RowStyles[1].Height = 28f;
                        tableLayoutPanel1.RowStyles[2].Height = 28f;
                        tableLayoutPanel1.RowStyles[3].Height = 0f;
                        tableLayoutPanel2.Visible = false;
                        GRG.ShowLabels(true);
                        // Large and Medium show the values in rows, so the graph title becomes a
                        // single space instead of the built text.
                        GRG.SetGraphTitle(Space);
                        break;
                    }
                case TitanControlSize.Medium:
                    {
                        tableLayoutPanel1.RowStyles[1].Height = 0f;
                        tableLayoutPanel1.RowStyles[2].Height = 0f;
                        tableLayoutPanel1.RowStyles[3].Height = 25f;
                        tableLayoutPanel2.Visible = true;
                        GRG.ShowLabels(true);
                        GRG.SetGraphTitle(Space);
                        break;
                    }
                case TitanControlSize.Small:
                    {
                        tableLayoutPanel1.RowStyles[1].Height = 0f;
                        tableLayoutPanel1.RowStyles[2].Height = 0f;
                        tableLayoutPanel1.RowStyles[3].Height = 0f;
                        tableLayoutPanel2.Visible = false;
                        // In Small, the graph's labels are shown only when the display area is at
                        // least 150 pixels high.
                        GRG.ShowLabels(DisplayRectangle.Size.Height >= 150);
                        // Unlike the setters, this path does not check ShowTitle, so a resize into
                        // Small always writes the built title.
                        GRG.SetGraphTitle(GetGraphTitle());
                        break;
                    }
            }

            // Passing false resumes layout without forcing an immediate layout pass, so the row
            // changes are applied on the next layout.
            ResumeLayout(false);
        }

        /// <summary>
        /// Called off the UI thread, this queues itself, discards that result and returns an empty
        /// string straight away. Only a call on the UI thread returns the built title.
        /// </summary>
        private string GetGraphTitle()
        {
            if (InvokeRequired)
            {
                GetGraphTitleDelegate tDelegate = GetGraphTitle;
                // The queued call runs later on the UI thread, and its return value goes nowhere.
                BeginInvoke(tDelegate);
            }
            else
            {
                // The title joins the lower-cased stimulus value, outputSmallFormat, the level
                // with the dB unit, the pressure with the daPa unit and the decay with the percent
                // sign. Each value already ends in a space added by its setter. An empty decay
                // label still leaves the percent sign in place.
                StringBuilder tStr = new StringBuilder();
                // As an example of how spacing works, a level label holding "85 " is appended as
                // "85 " and then followed by the dB resource text. Every value therefore sits one
                // space away from its unit.
                tStr.Append(StimulusLabelValue2.Text.ToLower());
                tStr.Append(outputSmallFormat);
                tStr.Append(Space);
                tStr.Append(LevelLabelValue2.Text);
                tStr.Append(Resources.dB);
                tStr.Append(Space);
                tStr.Append(PressureLabelValue2.Text);
                tStr.Append(Resources.StringDapa);
                tStr.Append(Space);
                tStr.Append(DecayLabelValue2.Text);
                tStr.Append(Resources.stringPercent);
                return tStr.ToString();
            }
            return "";
        }


        /// <summary>
        /// Small wins if either side is under 210x240, while Large needs both sides over 280x400.
        /// For example, 300x410 is Large, 300x230 is Small because of its height, and 250x300 is
        /// Medium.
        /// </summary>
        private TitanControlSize GetControlSize()
        {
            // DisplayRectangle is used rather than Size, so the client area decides the layout and
            // not the outer bounds.
            Size tSize = DisplayRectangle.Size;
            if (tSize.Height < minSmall.Height || tSize.Width < minSmall.Width)
                return TitanControlSize.Small;
            // Both comparisons are strict, so a display of exactly 280 wide or exactly 400 high is
            // Medium. For example, 280x500 gives Medium, not Large.
            if (tSize.Height > minLarge.Height && tSize.Width > minLarge.Width)
                return TitanControlSize.Large;
            return TitanControlSize.Medium;
        }

        public void InvalidateAll()
        {
            GRG.InvalidateAll();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container only holds the tooltip. The labels and tables are disposed by
            // base.Dispose as child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The graph is nulled after it is disposed so that a second Dispose call skips it.
            if(disposing && GRG!=null)
            {
                GRG.Dispose();
                GRG = null;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecayTemplateControl));
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.PressuteLabel2 = new ZALNERO.Common.UI.Label();
            this.Decaylabel2 = new ZALNERO.Common.UI.Label();
            this.StimulusLabelText2 = new ZALNERO.Common.UI.Label();
            this.PressureLabelValue2 = new ZALNERO.Common.UI.Label();
            this.DecayLabelValue2 = new ZALNERO.Common.UI.Label();
            this.StimulusLabelValue2 = new ZALNERO.Common.UI.Label();
            this.LevelLabelValue2 = new ZALNERO.Common.UI.Label();
            this.labelLevelText1 = new ZALNERO.Common.UI.Label();
            this.labelPressure2 = new ZALNERO.Common.UI.Label();
            this.DecayText1 = new ZALNERO.Common.UI.Label();
            this.stimulusLabelText1 = new ZALNERO.Common.UI.Label();
            this.LevelLabel2 = new ZALNERO.Common.UI.Label();
            this.DecayValueLabel = new ZALNERO.Common.UI.Label();
            this.DecayValueText = new ZALNERO.Common.UI.Label();
            this.stimulusLabel = new ZALNERO.Common.UI.Label();
            this.stimulusText = new ZALNERO.Common.UI.Label();
            this.PressureLabel = new ZALNERO.Common.UI.Label();
            this.PressureText = new ZALNERO.Common.UI.Label();
            this.leveText = new ZALNERO.Common.UI.Label();
            this.levelLabel = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel3 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.PresurreLabel2 = new ZALNERO.Common.UI.Label();
            this.LatencyLabel2 = new ZALNERO.Common.UI.Label();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.CornerRadius = 1;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.DecayValueLabel, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.DecayValueText, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.stimulusLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.stimulusText, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.PressureLabel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.PressureText, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.leveText, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.levelLabel, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 4);
            this.tableLayoutPanel2.Controls.Add(this.PressuteLabel2, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.Decaylabel2, 6, 1);
            this.tableLayoutPanel2.Controls.Add(this.StimulusLabelText2, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.PressureLabelValue2, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.DecayLabelValue2, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.StimulusLabelValue2, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.LevelLabelValue2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelLevelText1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure2, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.DecayText1, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.stimulusLabelText1, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.LevelLabel2, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // PressuteLabel2
            // 
            this.PressuteLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.PressuteLabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PressuteLabel2.BorderWidth = 1F;
            resources.ApplyResources(this.PressuteLabel2, "PressuteLabel2");
            this.PressuteLabel2.ForeColor = System.Drawing.Color.Black;
            this.PressuteLabel2.Name = "PressuteLabel2";
            this.PressuteLabel2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BlankString;
            this.PressuteLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PressuteLabel2.RoundCorners = ZALNERO.Common.UI.Corners.TopLeft;
            this.PressuteLabel2.SubIndicatorItem01 = true;
            this.PressuteLabel2.SubText = "";
            this.PressuteLabel2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // Decaylabel2
            // 
            this.Decaylabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.Decaylabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Decaylabel2.BorderWidth = 1F;
            resources.ApplyResources(this.Decaylabel2, "Decaylabel2");
            this.Decaylabel2.ForeColor = System.Drawing.Color.Black;
            this.Decaylabel2.Name = "Decaylabel2";
            this.Decaylabel2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BlankString;
            this.Decaylabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.Decaylabel2.RoundCorners = ZALNERO.Common.UI.Corners.BottomRight;
            this.Decaylabel2.SubIndicatorItem01 = true;
            this.Decaylabel2.SubText = "";
            this.Decaylabel2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // StimulusLabelText2
            // 
            this.StimulusLabelText2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.StimulusLabelText2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.StimulusLabelText2.BorderWidth = 1F;
            resources.ApplyResources(this.StimulusLabelText2, "StimulusLabelText2");
            this.StimulusLabelText2.ForeColor = System.Drawing.Color.Black;
            this.StimulusLabelText2.Name = "StimulusLabelText2";
            this.StimulusLabelText2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BlankString;
            this.StimulusLabelText2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.StimulusLabelText2.SubIndicatorItem01 = true;
            this.StimulusLabelText2.SubText = "";
            this.StimulusLabelText2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // PressureLabelValue2
            // 
            this.PressureLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.PressureLabelValue2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PressureLabelValue2.BorderWidth = 1F;
            resources.ApplyResources(this.PressureLabelValue2, "PressureLabelValue2");
            this.PressureLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.PressureLabelValue2.Name = "PressureLabelValue2";
            this.PressureLabelValue2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.PressureLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PressureLabelValue2.SubIndicatorItem01 = true;
            this.PressureLabelValue2.SubText = "";
            this.PressureLabelValue2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // DecayLabelValue2
            // 
            this.DecayLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.DecayLabelValue2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DecayLabelValue2.BorderWidth = 1F;
            resources.ApplyResources(this.DecayLabelValue2, "DecayLabelValue2");
            this.DecayLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.DecayLabelValue2.Name = "DecayLabelValue2";
            this.DecayLabelValue2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.DecayLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.DecayLabelValue2.SubIndicatorItem01 = true;
            this.DecayLabelValue2.SubText = "";
            this.DecayLabelValue2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // StimulusLabelValue2
            // 
            this.StimulusLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.StimulusLabelValue2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.StimulusLabelValue2.BorderWidth = 1F;
            resources.ApplyResources(this.StimulusLabelValue2, "StimulusLabelValue2");
            this.StimulusLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.StimulusLabelValue2.Name = "StimulusLabelValue2";
            this.StimulusLabelValue2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.StimulusLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.StimulusLabelValue2.SubIndicatorItem01 = true;
            this.StimulusLabelValue2.SubText = "";
            this.StimulusLabelValue2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // LevelLabelValue2
            // 
            this.LevelLabelValue2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.LevelLabelValue2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.LevelLabelValue2.BorderWidth = 1F;
            resources.ApplyResources(this.LevelLabelValue2, "LevelLabelValue2");
            this.LevelLabelValue2.ForeColor = System.Drawing.Color.Red;
            this.LevelLabelValue2.Name = "LevelLabelValue2";
            this.LevelLabelValue2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.LevelLabelValue2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LevelLabelValue2.SubIndicatorItem01 = true;
            this.LevelLabelValue2.SubText = "";
            this.LevelLabelValue2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelLevelText1
            // 
            this.labelLevelText1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelLevelText1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelLevelText1.BorderWidth = 1F;
            resources.ApplyResources(this.labelLevelText1, "labelLevelText1");
            this.labelLevelText1.ForeColor = System.Drawing.Color.Black;
            this.labelLevelText1.Name = "labelLevelText1";
            this.labelLevelText1.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.labelLevelText1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLevelText1.RoundCorners = ZALNERO.Common.UI.Corners.TopRight;
            this.labelLevelText1.SubIndicatorItem01 = true;
            this.labelLevelText1.SubText = "";
            this.labelLevelText1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelPressure2
            // 
            this.labelPressure2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelPressure2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelPressure2.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressure2, "labelPressure2");
            this.labelPressure2.ForeColor = System.Drawing.Color.Black;
            this.labelPressure2.Name = "labelPressure2";
            this.labelPressure2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.labelPressure2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPressure2.SubIndicatorItem01 = true;
            this.labelPressure2.SubText = "";
            this.labelPressure2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // DecayText1
            // 
            this.DecayText1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.DecayText1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DecayText1.BorderWidth = 1F;
            resources.ApplyResources(this.DecayText1, "DecayText1");
            this.DecayText1.ForeColor = System.Drawing.Color.Black;
            this.DecayText1.Name = "DecayText1";
            this.DecayText1.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.DecayText1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.DecayText1.SubIndicatorItem01 = true;
            this.DecayText1.SubText = "";
            this.DecayText1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stimulusLabelText1
            // 
            this.stimulusLabelText1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.stimulusLabelText1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stimulusLabelText1.BorderWidth = 1F;
            resources.ApplyResources(this.stimulusLabelText1, "stimulusLabelText1");
            this.stimulusLabelText1.ForeColor = System.Drawing.Color.Black;
            this.stimulusLabelText1.Name = "stimulusLabelText1";
            this.stimulusLabelText1.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.stimulusLabelText1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusLabelText1.RoundCorners = ZALNERO.Common.UI.Corners.BottomLeft;
            this.stimulusLabelText1.SubIndicatorItem01 = true;
            this.stimulusLabelText1.SubText = "";
            this.stimulusLabelText1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // LevelLabel2
            // 
            this.LevelLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.LevelLabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.LevelLabel2.BorderWidth = 1F;
            resources.ApplyResources(this.LevelLabel2, "LevelLabel2");
            this.LevelLabel2.ForeColor = System.Drawing.Color.Black;
            this.LevelLabel2.Name = "LevelLabel2";
            this.LevelLabel2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BlankString;
            this.LevelLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LevelLabel2.SubIndicatorItem01 = true;
            this.LevelLabel2.SubText = "";
            this.LevelLabel2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // DecayValueLabel
            // 
            this.DecayValueLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.DecayValueLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DecayValueLabel.BorderWidth = 1F;
            resources.ApplyResources(this.DecayValueLabel, "DecayValueLabel");
            this.DecayValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.DecayValueLabel.Name = "DecayValueLabel";
            this.DecayValueLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.DecayValueLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.DecayValueLabel.RoundCorners = ZALNERO.Common.UI.Corners.BottomRight;
            this.DecayValueLabel.SubIndicatorItem01 = true;
            this.DecayValueLabel.SubText = "";
            this.DecayValueLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // DecayValueText
            // 
            this.DecayValueText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.DecayValueText.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DecayValueText.BorderWidth = 1F;
            resources.ApplyResources(this.DecayValueText, "DecayValueText");
            this.DecayValueText.ForeColor = System.Drawing.Color.Black;
            this.DecayValueText.Name = "DecayValueText";
            this.DecayValueText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.DecayValueText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.DecayValueText.SubIndicatorItem01 = true;
            this.DecayValueText.SubText = "";
            this.DecayValueText.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stimulusLabel
            // 
            this.stimulusLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.stimulusLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stimulusLabel.BorderWidth = 1F;
            resources.ApplyResources(this.stimulusLabel, "stimulusLabel");
            this.stimulusLabel.ForeColor = System.Drawing.Color.Blue;
            this.stimulusLabel.Name = "stimulusLabel";
            this.stimulusLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.stimulusLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusLabel.SubIndicatorItem01 = true;
            this.stimulusLabel.SubText = "";
            this.stimulusLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stimulusText
            // 
            this.stimulusText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.stimulusText.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stimulusText.BorderWidth = 1F;
            resources.ApplyResources(this.stimulusText, "stimulusText");
            this.stimulusText.ForeColor = System.Drawing.Color.Black;
            this.stimulusText.Name = "stimulusText";
            this.stimulusText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.stimulusText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusText.RoundCorners = ZALNERO.Common.UI.Corners.BottomLeft;
            this.stimulusText.SubIndicatorItem01 = true;
            this.stimulusText.SubText = "";
            this.stimulusText.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // PressureLabel
            // 
            this.PressureLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.PressureLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PressureLabel.BorderWidth = 1F;
            resources.ApplyResources(this.PressureLabel, "PressureLabel");
            this.PressureLabel.ForeColor = System.Drawing.Color.Blue;
            this.PressureLabel.Name = "PressureLabel";
            this.PressureLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.PressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PressureLabel.RoundCorners = ZALNERO.Common.UI.Corners.TopLeft;
            this.PressureLabel.SubIndicatorItem01 = true;
            this.PressureLabel.SubText = "";
            this.PressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // PressureText
            // 
            this.PressureText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.PressureText.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PressureText.BorderWidth = 1F;
            resources.ApplyResources(this.PressureText, "PressureText");
            this.PressureText.ForeColor = System.Drawing.Color.Black;
            this.PressureText.Name = "PressureText";
            this.PressureText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.PressureText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PressureText.SubIndicatorItem01 = true;
            this.PressureText.SubText = "";
            this.PressureText.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // leveText
            // 
            this.leveText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.leveText.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.leveText.BorderWidth = 1F;
            resources.ApplyResources(this.leveText, "leveText");
            this.leveText.ForeColor = System.Drawing.Color.Black;
            this.leveText.Name = "leveText";
            this.leveText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.leveText.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.leveText.RoundCorners = ZALNERO.Common.UI.Corners.TopRight;
            this.leveText.SubIndicatorItem01 = true;
            this.leveText.SubText = "";
            this.leveText.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // levelLabel
            // 
            this.levelLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.levelLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.levelLabel.BorderWidth = 1F;
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.ForeColor = System.Drawing.Color.Blue;
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Text;
            this.levelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.levelLabel.SubIndicatorItem01 = true;
            this.levelLabel.SubText = "";
            this.levelLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.PresurreLabel2, 6, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // PresurreLabel2
            // 
            this.PresurreLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.PresurreLabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PresurreLabel2.BorderWidth = 1F;
            resources.ApplyResources(this.PresurreLabel2, "PresurreLabel2");
            this.PresurreLabel2.ForeColor = System.Drawing.Color.Black;
            this.PresurreLabel2.Name = "PresurreLabel2";
            this.PresurreLabel2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BlankString;
            this.PresurreLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.PresurreLabel2.RoundCorners = ZALNERO.Common.UI.Corners.TopLeft;
            this.PresurreLabel2.SubIndicatorItem01 = true;
            this.PresurreLabel2.SubText = "";
            this.PresurreLabel2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // LatencyLabel2
            // 
            this.LatencyLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.LatencyLabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.LatencyLabel2.BorderWidth = 1F;
            resources.ApplyResources(this.LatencyLabel2, "LatencyLabel2");
            this.LatencyLabel2.ForeColor = System.Drawing.Color.Black;
            this.LatencyLabel2.Name = "LatencyLabel2";
            this.LatencyLabel2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BlankString;
            this.LatencyLabel2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.LatencyLabel2.RoundCorners = ZALNERO.Common.UI.Corners.BottomRight;
            this.LatencyLabel2.SubIndicatorItem01 = true;
            this.LatencyLabel2.SubText = "";
            this.LatencyLabel2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // DecayTemplateControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            resources.ApplyResources(this, "$this");
            this.Name = "DecayTemplateControl";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// This defaults to false, so until it is set, SetDecayValue and SetLevelValue clear the
        /// title even in the Small layout.
        /// </summary>
        public bool ShowTitle { get; set; }
    }
}
