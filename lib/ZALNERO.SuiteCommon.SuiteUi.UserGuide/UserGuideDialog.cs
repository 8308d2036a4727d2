using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SuiteTexts = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.SuiteCommon.SuiteUi.UserGuide
{
    /// <summary>
    /// Shows a module's user guide: the pages marked to be shown (at most the guide's
    /// MaximumElements), each a picture over its text, side by side; the user chooses whether the
    /// guide opens when the module starts.
    /// </summary>
    public class UserGuideDialog : Form
    {
        private readonly CheckBox showAtStartupCheckBox = new CheckBox();

        /// <summary>
        /// The guide saved at userGuidePath, or defaultUserGuide when there is none.
        /// </summary>
        public UserGuideDialog(string userGuidePath, UserGuide defaultUserGuide, bool showUserGuideAtStartup)
        {
            UserGuide guide = Load(userGuidePath, defaultUserGuide);
            UserGuideItem[] pages = (guide.Items ?? Enumerable.Empty<UserGuideItem>())
                .Where(item => item.Show)
                .Take(guide.MaximumElements)
                .ToArray();

            Text = SuiteTexts.UserGuideTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(Math.Max(1, pages.Length) * 230 + 10, 390);

            var pagePanel = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = Math.Max(1, pages.Length),
                RowCount = 2,
                Padding = new Padding(5)
            };
            pagePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 220));
            pagePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            for (int column = 0; column < pages.Length; column++)
            {
                pagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / pages.Length));
                pagePanel.Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = pages[column].Picture }, column, 0);
                pagePanel.Controls.Add(new Label { Dock = DockStyle.Fill, Text = pages[column].Text }, column, 1);
            }

            var okButton = new Button { Text = SuiteTexts.OkButton, DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 90 };
            showAtStartupCheckBox.Text = SuiteTexts.ShowUserGuideWhenModuleStartsOption;
            showAtStartupCheckBox.Checked = showUserGuideAtStartup;
            showAtStartupCheckBox.Dock = DockStyle.Fill;
            var bottomPanel = new Panel { Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(8, 6, 8, 6) };
            bottomPanel.Controls.Add(showAtStartupCheckBox);
            bottomPanel.Controls.Add(okButton);

            Controls.Add(pagePanel);
            Controls.Add(bottomPanel);
            AcceptButton = okButton;
        }

        /// <summary>Whether the user wants the guide shown when the module starts.</summary>
        public bool ShowUserGuideAtStartup
        {
            get { return showAtStartupCheckBox.Checked; }
        }

        /// <summary>
        /// The guide saved at userGuidePath; defaultUserGuide when no guide with pages can be read there.
        /// </summary>
        internal static UserGuide Load(string userGuidePath, UserGuide defaultUserGuide)
        {
            try
            {
                if (File.Exists(userGuidePath))
                {
                    UserGuide saved = UserGuide.LoadFromString(File.ReadAllText(userGuidePath));
                    if (saved?.Items != null && saved.Items.Count > 0)
                    {
                        return saved;
                    }
                }
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
            }

            return defaultUserGuide;
        }
    }
}
