using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.PrintWizard.GeneralPrintElements;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The print wizard: keeps the templates (one XML file each in the templates folder), prints
    /// the sessions on a template's pages to the printer, the print preview or a file, and opens
    /// the wizard's window to choose and lay out templates. A template id with no stored template
    /// prints the default layout: a title, the session dates and hardware, then every module
    /// element.
    /// </summary>
    public class PrintWizard : IPrintWizard
    {
        /// <summary>The height of a full-width row of the default layout, in 1/100 inch.</summary>
        private const int DefaultRowHeight = 80;

        /// <summary>The height of a module element in the default layout, in 1/100 inch.</summary>
        private const int DefaultCellHeight = 300;

        private readonly string templatesFolder;
        private readonly IDatabase database;

        public PrintWizard(string templatesFolder, IDatabase database)
        {
            this.templatesFolder = templatesFolder;
            this.database = database;
        }

        public IEnumerable<ISession> CurrentSessionsList { get; set; }

        public string TemplateId { get; set; }

        /// <summary>The stored templates.</summary>
        public IEnumerable<PrintTemplate> Templates
        {
            get
            {
                if (!Directory.Exists(templatesFolder))
                {
                    return Enumerable.Empty<PrintTemplate>();
                }

                return Directory.GetFiles(templatesFolder, "*.xml").Select(file => PrintTemplate.Parse(File.ReadAllText(file))).OrderBy(template => template.Name).ToList();
            }
        }

        public string GetTemplate(string templateId)
        {
            string file = GetTemplateFile(templateId);
            return file != null && File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        public void AddTemplate(string template)
        {
            SaveTemplate(PrintTemplate.Parse(template));
        }

        /// <summary>
        /// Stores <paramref name="template"/> under its id, replacing any template of that id.
        /// </summary>
        public void SaveTemplate(PrintTemplate template)
        {
            Directory.CreateDirectory(templatesFolder);
            File.WriteAllText(GetTemplateFile(template.Id), template.ToXml());
        }

        /// <summary>
        /// Removes the stored template of <paramref name="templateId"/>.
        /// </summary>
        public void DeleteTemplate(string templateId)
        {
            string file = GetTemplateFile(templateId);
            if (file != null && File.Exists(file))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The stored template of <paramref name="templateId"/>, else the default layout under
        /// that id.
        /// </summary>
        public PrintTemplate LoadTemplate(string templateId, PrintElementCatalog catalog)
        {
            string xml = GetTemplate(templateId);
            if (!string.IsNullOrEmpty(xml))
            {
                return PrintTemplate.Parse(xml);
            }

            return PrintTemplate.CreateDefault(
                templateId ?? string.Empty,
                new[] { typeof(Text), typeof(SessionDate), typeof(HardwareName) },
                DefaultRowHeight,
                catalog.GetPrintables(Category.Session),
                DefaultCellHeight);
        }

        /// <summary>
        /// The wizard's elements for <see cref="CurrentSessionsList"/>.
        /// </summary>
        public PrintElementCatalog CreateCatalog()
        {
            return new PrintElementCatalog(CurrentSessionsList, database);
        }

        public void Print(PrintMode mode)
        {
            PrintElementCatalog catalog = CreateCatalog();
            if (mode == PrintMode.Template)
            {
                using (var form = new PrintWizardForm(this, catalog, TemplateId))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        TemplateId = form.TemplateId;
                    }
                }

                return;
            }

            using (var pages = new PrintPages(LoadTemplate(TemplateId, catalog), catalog, false))
            using (PrintDocument document = CreateDocument(pages))
            {
                if (mode == PrintMode.Preview)
                {
                    using (var preview = new PrintPreviewDialog { Document = document, WindowState = FormWindowState.Maximized })
                    {
                        preview.ShowDialog();
                    }

                    return;
                }

                using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        document.Print();
                    }
                }
            }
        }

        public string PrintToFile(string path, string fileName, FileType fileType, PrintMode mode, bool buildTemplatesFolder)
        {
            if (buildTemplatesFolder)
            {
                Directory.CreateDirectory(templatesFolder);
            }

            PrintElementCatalog catalog = CreateCatalog();
            using (var pages = new PrintPages(LoadTemplate(TemplateId, catalog), catalog, false))
            {
                if (pages.Elements.Count == 0)
                {
                    return string.Empty;
                }

                string folder = mode == PrintMode.SaveToPNG ? Path.GetTempPath() : path;
                Directory.CreateDirectory(folder);
                string filePath = Path.Combine(folder, fileName + (fileType == FileType.JPEG ? ".jpg" : ".pdf"));
                if (fileType == FileType.JPEG)
                {
                    pages.SaveJpeg(filePath);
                }
                else
                {
                    pages.SavePdf(filePath);
                }

                return filePath;
            }
        }

        /// <summary>
        /// A document printing the pages, each scaled to fit the printer's page.
        /// </summary>
        private static PrintDocument CreateDocument(PrintPages pages)
        {
            var document = new PrintDocument();
            int page = 0;
            document.BeginPrint += (sender, e) => page = 0;
            document.PrintPage += (sender, e) =>
            {
                page++;
                float scale = Math.Min(1f, Math.Min((float)e.PageBounds.Width / PrintTemplate.PageSize.Width, (float)e.PageBounds.Height / PrintTemplate.PageSize.Height));
                e.Graphics.ScaleTransform(scale, scale);
                pages.DrawPage(e.Graphics, page, PrintMode.Print);
                e.HasMorePages = page < pages.PageCount;
            };
            return document;
        }

        private string GetTemplateFile(string templateId)
        {
            if (string.IsNullOrEmpty(templateId))
            {
                return null;
            }

            string name = Path.GetInvalidFileNameChars().Aggregate(templateId, (current, c) => current.Replace(c.ToString(), string.Empty));
            return Path.Combine(templatesFolder, name + ".xml");
        }
    }
}
