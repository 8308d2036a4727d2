using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZALNERO.IMP.ImpTestData.Types.UIReport
{
    /// <summary>
    /// Renders a report written as XAML (a flow document, or any element) into an image of a
    /// given size in pixels and resolution.
    /// </summary>
    public class XamlToImage
    {
        /// <summary>
        /// Lays <paramref name="xaml"/> out on a page of <paramref name="width"/> x
        /// <paramref name="height"/> pixels at the resolution given and renders its first page
        /// into <paramref name="buffer"/>; the buffer stays null when the text is no valid XAML.
        /// </summary>
        public XamlToImage(int height, int width, double dpiX, double dpiY, System.Windows.Media.PixelFormat pixelFormat, string xaml, ref Image buffer)
        {
            if (height <= 0 || width <= 0 || string.IsNullOrEmpty(xaml))
            {
                return;
            }

            object content;
            try
            {
                content = XamlReader.Parse(xaml);
            }
            catch (XamlParseException)
            {
                return;
            }

            double pageWidth = width * 96.0 / dpiX;
            double pageHeight = height * 96.0 / dpiY;
            Visual visual;
            if (content is FlowDocument document)
            {
                document.PageWidth = pageWidth;
                document.PageHeight = pageHeight;
                document.ColumnWidth = pageWidth;
                document.PagePadding = new Thickness(0);
                DocumentPaginator paginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
                paginator.PageSize = new System.Windows.Size(pageWidth, pageHeight);
                visual = paginator.GetPage(0).Visual;
            }
            else if (content is UIElement element)
            {
                element.Measure(new System.Windows.Size(pageWidth, pageHeight));
                element.Arrange(new Rect(0, 0, pageWidth, pageHeight));
                visual = element;
            }
            else
            {
                return;
            }

            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, dpiX, dpiY, pixelFormat);
            bitmap.Render(visual);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                using (Image image = Image.FromStream(new MemoryStream(stream.ToArray())))
                {
                    buffer = new Bitmap(image);
                }
            }
        }
    }
}
