using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The elements of a template, made and loaded with their settings, drawn page by page on a
    /// printer, a picture or a PDF file.
    /// </summary>
    public sealed class PrintPages : IDisposable
    {
        /// <summary>The resolution pages are rendered at for files.</summary>
        public const float FileResolution = 150f;

        public PrintPages(PrintTemplate template, PrintElementCatalog catalog, bool withoutData)
        {
            Template = template;
            foreach (PrintTemplateElement templateElement in template.Elements)
            {
                IPrintable printable = catalog.Create(templateElement.TypeName, withoutData);
                if (printable == null)
                {
                    continue;
                }

                // every element is handed its settings (its own where the template holds none): the
                // impedance elements build what they print when they get them
                printable.PrintSettings = string.IsNullOrEmpty(templateElement.Settings) ? printable.PrintSettings : templateElement.Settings;
                Elements.Add(new PageElement(printable, templateElement));
            }
        }

        public PrintTemplate Template { get; }

        public List<PageElement> Elements { get; } = new List<PageElement>();

        public int PageCount
        {
            get { return Template.PageCount; }
        }

        /// <summary>
        /// Draws the elements of <paramref name="page"/> (from 1) on <paramref name="graphics"/>,
        /// whose units are 1/100 inch of the template's page.
        /// </summary>
        public void DrawPage(Graphics graphics, int page, PrintMode mode)
        {
            foreach (PageElement element in Elements.Where(element => element.TemplateElement.Page == page))
            {
                DrawElement(graphics, element, mode);
            }
        }

        /// <summary>
        /// Lets <paramref name="element"/> draw itself; what it does to the graphics' transform is
        /// undone afterwards. An element whose drawing needs an assembly this platform lacks (the
        /// XAML report needs WPF, which Mono has not) leaves its place empty and the rest of the
        /// page is drawn.
        /// </summary>
        public static void DrawElement(Graphics graphics, PageElement element, PrintMode mode)
        {
            GraphicsState state = graphics.Save();
            try
            {
                element.Printable.Print(graphics, element, mode);
            }
            catch (FileNotFoundException exception) when (exception.FileName != null && exception.FileName.Contains("Culture="))
            {
                Trace.TraceWarning("The print element {0} cannot be drawn: {1}", element.Printable.GetType().FullName, exception.Message);
            }
            finally
            {
                graphics.Restore(state);
            }
        }

        /// <summary>
        /// The page rendered on white at <paramref name="resolution"/> dots per inch. It is drawn
        /// in pixels of a 100 dpi bitmap (so a point of a font is as long as on a printer's
        /// 1/100 inch page), scaled up to the resolution.
        /// </summary>
        public Bitmap RenderPage(int page, float resolution)
        {
            var bitmap = new Bitmap((int)Math.Ceiling(PrintTemplate.PageSize.Width * resolution / 100f), (int)Math.Ceiling(PrintTemplate.PageSize.Height * resolution / 100f));
            bitmap.SetResolution(100f, 100f);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.ScaleTransform(resolution / 100f, resolution / 100f);
                DrawPage(graphics, page, PrintMode.Print);
            }

            bitmap.SetResolution(resolution, resolution);
            return bitmap;
        }

        /// <summary>
        /// Writes the pages to a PDF file, one PDF page each.
        /// </summary>
        public void SavePdf(string fileName)
        {
            using (var document = new PdfDocument())
            {
                for (int page = 1; page <= PageCount; page++)
                {
                    PdfPage pdfPage = document.AddPage();
                    pdfPage.Width = XUnit.FromInch(PrintTemplate.PageSize.Width / 100.0);
                    pdfPage.Height = XUnit.FromInch(PrintTemplate.PageSize.Height / 100.0);
                    using (Bitmap bitmap = RenderPage(page, FileResolution))
                    using (var stream = new MemoryStream())
                    {
                        bitmap.Save(stream, ImageFormat.Png);
                        stream.Position = 0;
                        using (XImage image = XImage.FromStream(stream))
                        using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                        {
                            graphics.DrawImage(image, 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
                        }
                    }
                }

                document.Save(fileName);
            }
        }

        /// <summary>
        /// Writes the pages, one below the other, to a JPEG file.
        /// </summary>
        public void SaveJpeg(string fileName)
        {
            int pageHeight = (int)Math.Ceiling(PrintTemplate.PageSize.Height * FileResolution / 100f);
            int width = (int)Math.Ceiling(PrintTemplate.PageSize.Width * FileResolution / 100f);
            using (var picture = new Bitmap(width, pageHeight * PageCount))
            {
                picture.SetResolution(FileResolution, FileResolution);
                using (Graphics graphics = Graphics.FromImage(picture))
                {
                    for (int page = 1; page <= PageCount; page++)
                    {
                        using (Bitmap bitmap = RenderPage(page, FileResolution))
                        {
                            graphics.DrawImageUnscaled(bitmap, 0, (page - 1) * pageHeight);
                        }
                    }
                }

                picture.Save(fileName, ImageFormat.Jpeg);
            }
        }

        public void Dispose()
        {
            foreach (IDisposable disposable in Elements.Select(element => element.Printable).OfType<IDisposable>())
            {
                disposable.Dispose();
            }
        }
    }
}
