using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Hands a GDI+ image to PDFsharp, whose drawing takes only its own image type.
    /// </summary>
    public static class XImageExtensions
    {
        /// <summary>
        /// The image as a PDFsharp image, passed on as PNG so it keeps its pixels and transparency.
        /// </summary>
        public static XImage ToXImage(this Image image)
        {
            var stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }
    }
}
