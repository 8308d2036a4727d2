/*
 * Converts a GDI+ Icon into a WPF ImageSource by way of a Bitmap and a GDI bitmap handle, then
 * frees that handle with the DeleteObject function from gdi32.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions
{
    public static class IconExtensions
    {
        [DllImport("gdi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static ImageSource ToImageSource(this Icon icon)
        {
            var bitmap      = icon.ToBitmap();
            var hBitmap     = bitmap.GetHbitmap();
            // Int32Rect.Empty takes the whole bitmap, and the BitmapSource is built from the
            // handle before the handle is deleted below.
            var imageSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // A failed delete throws a Win32Exception built from the last error, which
            // SetLastError on the import keeps available.
            if (!DeleteObject(hBitmap))
            {
                throw new Win32Exception();
            }

            return imageSource;
        }
    }
}
