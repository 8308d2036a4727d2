/*
 * Builds one editor row per guide page, each a clickable picture, a multi-line text box and a show
 * check box, in a scrolling three-column table. The rows start from the guide UserGuideDialog.Load
 * finds at the path, or from the default guide. Each row's PageEditor holds only controls, and the
 * pages are rebuilt from them only when OK is clicked. OK writes the guide to the path, creating
 * its folder first, and closes with OK. Reset asks for confirmation and then rebuilds the rows
 * from the default guide, dropping any edits. The startup choice is not part of the saved guide;
 * callers read it through ShowOnStartup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SuiteTexts = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.SuiteCommon.SuiteUi.UserGuide
{
    /// <summary>
    /// Edits a module's user guide: each page's picture (click it to choose another), text and whether
    /// it is shown, and whether the guide opens when the module starts. Reset goes back to the module's
    /// default guide; OK saves the guide at its path.
    /// </summary>
    public class UserGuideSetup : Form
    {
        private readonly string userGuidePath;
        private readonly UserGuide defaultUserGuide;
        private readonly TableLayoutPanel pagePanel = new TableLayoutPanel();
        private readonly CheckBox showOnStartupCheckBox = new CheckBox();
        private readonly ToolTip toolTip = new ToolTip();
        /// <summary>
        /// One editor per row, in display order; OK builds the saved pages from this list, so it
        /// must be cleared and refilled together with pagePanel.
        /// </summary>
        private readonly List<PageEditor> pageEditors = new List<PageEditor>();
        /// <summary>
        /// Copied from whichever guide was last shown and written back unchanged on OK, because the
        /// editor offers no way to change it.
        /// </summary>
        private int maximumElements;

        public UserGuideSetup(string userGuidePath, UserGuide defaultUserGuide, bool showOnStartup)
        {
            this.userGuidePath = userGuidePath;
            this.defaultUserGuide = defaultUserGuide;

            Text = SuiteTexts.UserGuideSetupTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 520);

            pagePanel.Dock = DockStyle.Fill;
            pagePanel.AutoScroll = true;
            pagePanel.ColumnCount = 3;
            // Columns are a fixed 110 px for the picture, the remaining width for the text, and
            // just enough width for the check box.
            pagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            pagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            pagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            showOnStartupCheckBox.Text = SuiteTexts.ShowUserGuideWhenModuleStartsOption;
            showOnStartupCheckBox.Checked = showOnStartup;
            showOnStartupCheckBox.Dock = DockStyle.Fill;

            var okButton = new Button { Text = SuiteTexts.OkButton, Dock = DockStyle.Right, Width = 90 };
            okButton.Click += OkButton_Click;
            var cancelButton = new Button { Text = SuiteTexts.CancelButton, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 90 };
            var resetButton = new Button { Text = SuiteTexts.ResetGuideButtonText, Dock = DockStyle.Left, Width = 130 };
            resetButton.Click += ResetButton_Click;

            var bottomPanel = new Panel { Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(8, 6, 8, 6) };
            bottomPanel.Controls.Add(showOnStartupCheckBox);
            bottomPanel.Controls.Add(resetButton);
            bottomPanel.Controls.Add(okButton);
            bottomPanel.Controls.Add(cancelButton);

            Controls.Add(pagePanel);
            Controls.Add(bottomPanel);
            CancelButton = cancelButton;

            // Rows start from the saved guide, or from the default when Load finds no file, can't
            // read it, or finds no pages in it.
            ShowGuide(UserGuideDialog.Load(userGuidePath, defaultUserGuide));
        }

        /// <summary>Whether the user wants the guide shown when the module starts.</summary>
        public bool ShowOnStartup
        {
            get { return showOnStartupCheckBox.Checked; }
        }

        /// <summary>Fills the editor with a row for each page of the guide.</summary>
        private void ShowGuide(UserGuide guide)
        {
            // Every page gets a row, even past this limit; the limit itself is only carried
            // through to the saved guide.
            maximumElements = guide.MaximumElements;
            // Layout is suspended while the whole table is torn down and rebuilt, and recalculated
            // once at the end.
            pagePanel.SuspendLayout();
            // Removing the old rows first lets Reset rebuild into the same table without leftover
            // controls.
            pagePanel.Controls.Clear();
            pagePanel.RowStyles.Clear();
            pageEditors.Clear();
            // A guide without an Items list shows no rows, and OK would then save it with an empty
            // page list.
            IList<UserGuideItem> items = guide.Items ?? new List<UserGuideItem>();
            pagePanel.RowCount = items.Count;
            for (int row = 0; row < items.Count; row++)
            {
                var editor = new PageEditor(items[row]);
                // Each row is 110 px high, matching the width of the picture column.
                pagePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 110));
                pagePanel.Controls.Add(editor.PictureBox, 0, row);
                pagePanel.Controls.Add(editor.TextBox, 1, row);
                pagePanel.Controls.Add(editor.ShowCheckBox, 2, row);
                toolTip.SetToolTip(editor.PictureBox, SuiteTexts.UserGuideTooltipClicktoChange);
                pageEditors.Add(editor);
            }

            pagePanel.ResumeLayout();
        }

        private void ResetButton_Click(object sender, EventArgs args)
        {
            // Only an explicit Yes resets. The default pages then appear as editable rows but are
            // written only when OK is clicked.
            if (ZALNERO.Common.UI.MessageBox.Show(this, SuiteTexts.ResetGuide, SuiteTexts.ResetGuideMessageHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ShowGuide(defaultUserGuide);
            }
        }

        /// <summary>Saves the edited guide at its path and closes with OK.</summary>
        private void OkButton_Click(object sender, EventArgs args)
        {
            // Pages are rebuilt from the editors in row order, so hidden pages are saved too, with
            // Show set to false.
            var guide = new UserGuide
            {
                MaximumElements = maximumElements,
                Items = pageEditors.Select(editor => editor.ToItem()).ToList()
            };
            // For a path without a folder part, folder creation is skipped.
            string folder = Path.GetDirectoryName(userGuidePath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // If creating the folder or saving throws, the exception leaves the click handler
            // before DialogResult is set, so the dialog stays open.
            guide.Save(userGuidePath);
            // The OK button has no DialogResult of its own, so this assignment, made only after
            // saving, is what closes the dialog.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The controls editing one page; the page itself stays unchanged until OK.
        /// </summary>
        private class PageEditor
        {
            public PageEditor(UserGuideItem item)
            {
                // Shows the page's own image; choosing a new picture replaces the Image property
                // rather than drawing into it.
                PictureBox = new PictureBox
                {
                    Dock = DockStyle.Fill,
                    SizeMode = PictureBoxSizeMode.Zoom,
                    BorderStyle = BorderStyle.FixedSingle,
                    Cursor = Cursors.Hand,
                    Image = item.Picture
                };
                PictureBox.Click += PictureBox_Click;
                TextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, Text = item.Text };
                ShowCheckBox = new CheckBox { Text = SuiteTexts.ShowUserGuideItem, Checked = item.Show, AutoSize = true };
            }

            public PictureBox PictureBox { get; }

            public TextBox TextBox { get; }

            public CheckBox ShowCheckBox { get; }

            public UserGuideItem ToItem()
            {
                // Picture is null whenever the box holds no image or one that is not a Bitmap.
                return new UserGuideItem { Picture = PictureBox.Image as Bitmap, Text = TextBox.Text, Show = ShowCheckBox.Checked };
            }

            /// <summary>The chosen picture, made to fit the guide's picture size.</summary>
            private void PictureBox_Click(object sender, EventArgs args)
            {
                using (var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif" })
                {
                    // Cancelling the file dialog keeps the current picture.
                    if (dialog.ShowDialog(PictureBox.FindForm()) != DialogResult.OK)
                    {
                        return;
                    }

                    // The loaded file image is disposed once a resized copy has been made for a
                    // 400 × 300 size, so the box keeps only that copy.
                    using (Image chosen = Image.FromFile(dialog.FileName))
                    {
                        PictureBox.Image = new Bitmap(UserGuideItem.ResizeImage(chosen, new Size(400, 300)));
                    }
                }
            }
        }
    }
}
