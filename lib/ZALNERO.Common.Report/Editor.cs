using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace ZALNERO.Common.Report
{
    /// <summary>
    /// A text editor for a report or comment: the document's text, as plain text and as an HTML
    /// body, in the editor's colours and text size. While closing (its panel not shown) the text
    /// cannot be edited.
    /// </summary>
    public class Editor : UserControl
    {
        private readonly RichTextBox textBox;
        private FontSize fontSize = FontSize.Medium;
        private bool closing;

        public Editor()
        {
            textBox = new RichTextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                DetectUrls = false
            };
            textBox.TextChanged += (sender, e) => DataChanged = true;
            Controls.Add(textBox);
            ApplyFontSize();
        }

        /// <summary>
        /// The document's text.
        /// </summary>
        public string DocumentText
        {
            get { return textBox.Text; }
            set
            {
                textBox.Text = value ?? "";
                DataChanged = false;
            }
        }

        /// <summary>
        /// The document's text, plain.
        /// </summary>
        public string BodyText
        {
            get { return textBox.Text; }
            set
            {
                if (value != null)
                {
                    textBox.Text = value;
                }
            }
        }

        /// <summary>
        /// The document's text as an HTML body: a paragraph a line.
        /// </summary>
        public string BodyHtml
        {
            get
            {
                string[] lines = textBox.Text.Replace("\r\n", "\n").Split('\n');
                return string.Concat(Array.ConvertAll(lines, line => "<p>" + WebUtility.HtmlEncode(line) + "</p>"));
            }
            set
            {
                if (value != null)
                {
                    string text = value.Replace("</p><p>", "\n").Replace("<p>", "").Replace("</p>", "").Replace("<br>", "\n");
                    textBox.Text = WebUtility.HtmlDecode(text);
                }
            }
        }

        /// <summary>
        /// Whether a template may be loaded into the document.
        /// </summary>
        public bool CanLoadTemplate { get; set; }

        /// <summary>
        /// Whether the document may be saved.
        /// </summary>
        public bool CanSave { get; set; }

        /// <summary>
        /// Whether the text was changed since it was set.
        /// </summary>
        public bool DataChanged { get; set; }

        /// <summary>
        /// Whether the editor's panel is closing: the text then cannot be edited.
        /// </summary>
        public bool Closing
        {
            get { return closing; }
            set
            {
                closing = value;
                textBox.ReadOnly = value;
            }
        }

        public Color EditorBackColor
        {
            get { return textBox.BackColor; }
            set { textBox.BackColor = value; }
        }

        public Color EditorForeColor
        {
            get { return textBox.ForeColor; }
            set { textBox.ForeColor = value; }
        }

        /// <summary>
        /// The size of the text.
        /// </summary>
        public FontSize FontSize
        {
            get { return fontSize; }
            set
            {
                fontSize = value;
                ApplyFontSize();
            }
        }

        /// <summary>
        /// Empties the document.
        /// </summary>
        public void Clear()
        {
            textBox.Clear();
            DataChanged = false;
        }

        private void ApplyFontSize()
        {
            float[] sizes = { 7f, 8.25f, 10f, 12f, 14f };
            textBox.Font = new Font(FontFamily.GenericSansSerif, sizes[(int)fontSize]);
        }
    }
}
