using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.Common.ReportWPF
{
    /// <summary>
    /// The dialog a module's report is written in. The report is kept as a flow document (XAML,
    /// a paragraph a line), which the printout renders; an empty text gives an empty report. The
    /// module's templates (Template elements with a Name, holding a report) can be inserted, and
    /// the text can be kept as a template, which goes into the given templates element. Read
    /// only, or when cancelled, the report stays as it was.
    /// </summary>
    public class ReportEditorWPF : Form
    {
        private const string FlowDocumentNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private readonly XmlElement templates;
        private readonly string originalReport;
        private readonly bool readOnly;
        private readonly RichTextBox textBox;
        private readonly ComboBox templateBox;

        public ReportEditorWPF(XmlElement templates, string report, bool readOnly)
        {
            this.templates = templates;
            originalReport = report ?? string.Empty;
            this.readOnly = readOnly;

            Text = SuiteResources.ReportEditor;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            Width = 640;
            Height = 480;

            textBox = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = readOnly, DetectUrls = false, Text = ToText(originalReport) };
            templateBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, Width = 220, Enabled = !readOnly };
            templateBox.Items.AddRange(TemplateNames());
            var insertButton = new Button { Text = SuiteResources.StringInsert, AutoSize = true, Enabled = !readOnly };
            insertButton.Click += (sender, e) => InsertTemplate(templateBox.Text);
            var keepButton = new Button { Text = SuiteResources.ButtonSave, AutoSize = true, Enabled = !readOnly && templates != null };
            keepButton.Click += (sender, e) => KeepAsTemplate(templateBox.Text);
            var templateRow = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            templateRow.Controls.AddRange(new Control[] { templateBox, insertButton, keepButton });

            var okButton = new Button { Text = SuiteResources.OkButton, DialogResult = DialogResult.OK, AutoSize = true };
            var cancelButton = new Button { Text = SuiteResources.CancelButton, DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttonRow = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttonRow.Controls.AddRange(new Control[] { cancelButton, okButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;

            Controls.Add(textBox);
            Controls.Add(templateRow);
            Controls.Add(buttonRow);
        }

        /// <summary>
        /// The report: the edited text as a flow document ("" for no text) after OK; the report
        /// given otherwise, or when the dialog is read only.
        /// </summary>
        public string GetReport()
        {
            if (readOnly || DialogResult != DialogResult.OK)
            {
                return originalReport;
            }

            return ToReport(textBox.Text);
        }

        private object[] TemplateNames()
        {
            if (templates == null)
            {
                return new object[0];
            }

            return templates.ChildNodes.OfType<XmlElement>()
                .Where(template => template.Name == "Template")
                .Select(template => (object)template.GetAttribute("Name"))
                .ToArray();
        }

        private XmlElement FindTemplate(string name)
        {
            return templates?.ChildNodes.OfType<XmlElement>().FirstOrDefault(template => template.Name == "Template" && template.GetAttribute("Name") == name);
        }

        /// <summary>Inserts the text of the named template at the cursor.</summary>
        private void InsertTemplate(string name)
        {
            XmlElement template = FindTemplate(name);
            if (template != null)
            {
                textBox.SelectedText = ToText(template.InnerText);
            }
        }

        /// <summary>Keeps the text as the named template (replacing one of that name).</summary>
        private void KeepAsTemplate(string name)
        {
            if (templates == null || string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            XmlElement template = FindTemplate(name);
            if (template == null)
            {
                template = templates.OwnerDocument.CreateElement("Template");
                template.SetAttribute("Name", name);
                templates.AppendChild(template);
                templateBox.Items.Add(name);
            }

            template.InnerText = ToReport(textBox.Text);
        }

        /// <summary>
        /// The flow document of the text, a paragraph a line; "" for a text with nothing but
        /// white space.
        /// </summary>
        private static string ToReport(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            XNamespace ns = FlowDocumentNamespace;
            var document = new XElement(ns + "FlowDocument",
                text.Replace("\r\n", "\n").Split('\n').Select(line => new XElement(ns + "Paragraph", line)));
            return document.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The text of a report: the lines of a flow document's paragraphs, the text of a web
        /// page, or the report as it is.
        /// </summary>
        private static string ToText(string report)
        {
            if (string.IsNullOrEmpty(report))
            {
                return string.Empty;
            }

            string trimmed = report.TrimStart();
            if (trimmed.StartsWith("<FlowDocument", StringComparison.Ordinal) || trimmed.StartsWith("<Section", StringComparison.Ordinal))
            {
                try
                {
                    XElement root = XElement.Parse(report);
                    return string.Join(Environment.NewLine, root.Descendants().Where(element => element.Name.LocalName == "Paragraph").Select(paragraph => paragraph.Value));
                }
                catch (XmlException)
                {
                    return report;
                }
            }

            if (report.IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                string body = Regex.Replace(report, "<(script|style)[^>]*>.*?</\\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                body = Regex.Replace(body, "<br\\s*/?>|</p>|</div>", Environment.NewLine, RegexOptions.IgnoreCase);
                return System.Net.WebUtility.HtmlDecode(Regex.Replace(body, "<[^>]+>", string.Empty)).Trim();
            }

            return report;
        }
    }
}
