/*
 * A user control that shows one marker row: an index label, a name label that turns into a text
 * box for editing, and a delete picture. Clicks and key presses become events carrying the marker
 * Id, which the owner handles to scroll to, rename or delete the marker; the control does not
 * change markers itself. An edit starts in StartEditing and ends in EndEditing. EndEditing runs
 * from the text box's Leave event whenever focus moves back to the name label. While an edit is
 * open, LogicManager's DoHandleKeyEvents flag is switched off.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using System;
using System.Drawing;
using System.Windows.Forms;
using ImpCommon.Properties;

namespace ImpTestUI.ESRT
{
    public partial class TagLineItem : UserControl
    {
        public delegate void DeleteMarkerHandler(Guid id);

        public delegate void ScrollToMarkerHandler(Guid id);

        public delegate void UpdateMarkerHandler(Guid id, string name);

        private Color blue;
        private Color red;

        /// <summary>
        /// Fixed at construction; it decides whether the delete picture is shown and whether
        /// clicking the name starts an edit.
        /// </summary>
        private bool isEditable;

        public event DeleteMarkerHandler OnDeleteMarkerRequest;
        public event UpdateMarkerHandler OnUpdateMarkerRequest;
        public event ScrollToMarkerHandler OnScrollToMarkerRequest;

        public Guid Id { get; private set; }

        public string Index
        {
            get => labelTagIndex.Text;
            set => labelTagIndex.Text = value;
        }

        public TagLineItem(Guid id, string index, string name, bool isEditable)
        {
            Id = id;
            this.isEditable = isEditable;

            InitializeComponent();

            // Label texts and handlers are set only after InitializeComponent, because the
            // controls do not exist until it runs.
            labelTagIndex.Text = index;
            labelTagName.Text = name;

            // These must be assigned before EarSide = LEFT below, since that setter reads red;
            // otherwise it would apply an empty Color.
            blue = Color.FromArgb(0, 89, 157);
            red = Color.FromArgb(174, 27, 27);

            EarSide = EarSide.LEFT;

            textBoxTagName.Visible = false;

            labelTagName.MouseClick += OnMouseClick;
            textBoxTagName.Leave += (sender, args) => { EndEditing(true); };
            pictureBoxDelete.MouseClick += PictureBoxDeleteOnMouseClick;

            pictureBoxDelete.Visible = isEditable;
        }

        private void OnMouseClick(object sender, MouseEventArgs mouseEventArgs)
        {
            OnScrollToMarkerRequest?.Invoke(Id);    // even if it's not editable; scroll it into view

            if (!isEditable) return;
            StartEditing();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only the Win32 key-down and system-key-down messages are handled. Return and Tab
            // commit by moving focus to the label, which fires the text box's Leave and so
            // EndEditing(true). Returning true stops further handling of the key.
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                if (keyData == Keys.Return || keyData == Keys.Tab)
                {
                    labelTagName.Focus();
                    return true;
                }
                if (keyData == Keys.Escape)
                {
                    // Escape restores the saved name first, so the commit that follows from Leave
                    // passes the unchanged name instead of the typed text.
                    textBoxTagName.Text = labelTagName.Text;
                    labelTagName.Focus();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void PictureBoxDeleteOnMouseClick(object sender, MouseEventArgs mouseEventArgs)
        {
            // A delete click during an edit only ends the edit, committing it through Leave; a
            // second click is needed to request deletion.
            if (textBoxTagName.Visible)
            {
                labelTagName.Focus();
                return;
            }

            OnDeleteMarkerRequest?.Invoke(Id);
        }

        private void StartEditing()
        {
            textBoxTagName.Text = labelTagName.Text;
            textBoxTagName.Visible = true;
            textBoxTagName.BringToFront();
            textBoxTagName.Focus();

            // EndEditing sets this back to true, so every StartEditing must be followed by
            // EndEditing or the flag stays off.
            LogicManager.Instance().DoHandleKeyEvents = false;
        }

        public void EndEditing(bool AcceptChanges)
        {
            textBoxTagName.Visible = false;
            // Blank input is discarded. For example, "  " leaves the label unchanged, resets the
            // text box to the label text and raises no update event.
            if (AcceptChanges && !String.IsNullOrWhiteSpace(textBoxTagName.Text))
            {
                labelTagName.Text = textBoxTagName.Text;
                OnUpdateMarkerRequest?.Invoke(Id, labelTagName.Text);
            }
            else
            {
                textBoxTagName.Text = labelTagName.Text;
            }

            LogicManager.Instance().DoHandleKeyEvents = true;
        }

        public EarSide EarSide
        {
            set
            {
                // This property is write-only; values other than RIGHT and LEFT leave both colors
                // as they were.
                if (value == EarSide.RIGHT)
                {
                    labelTagIndex.ForeColor = blue;
                    labelTagName.ForeColor = blue;
                    
                }
                if (value == EarSide.LEFT)
                {
                    labelTagIndex.ForeColor = red;
                    labelTagName.ForeColor = red;
                }
            }
        }

        public bool IsLastEntry
        {
            set
            {
                // Only the outer bottom corners of the index and name panels are rounded; the
                // delete panel is never rounded.
                if (value)
                {
                    panelTagIndex.RoundCorners = Corners.BottomLeft;
                    panelTagName.RoundCorners = Corners.BottomRight;
                }
                else
                {
                    panelTagIndex.RoundCorners = Corners.None;
                    panelTagName.RoundCorners = Corners.None;
                }
            }
        }
    }
}
