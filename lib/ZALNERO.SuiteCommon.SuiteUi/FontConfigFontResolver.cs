using System;
using System.Diagnostics;
using System.IO;
using PdfSharp.Fonts;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Finds the font files PDFsharp embeds where it has no font lookup of its own (outside
    /// Windows): fontconfig's best match for the family and style, so a missing family is replaced
    /// by the closest installed one.
    /// </summary>
    public class FontConfigFontResolver : IFontResolver
    {
        /// <summary>
        /// Makes PDFsharp use this resolver when the system is not Windows and no resolver is set yet.
        /// </summary>
        public static void Install()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT && GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new FontConfigFontResolver();
            }
        }

        /// <summary>
        /// The matched font file, named by its path; null when fontconfig finds none.
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string pattern = familyName + (bold ? ":bold" : string.Empty) + (italic ? ":italic" : string.Empty);
            var startInfo = new ProcessStartInfo("fc-match", "--format=%{file} \"" + pattern.Replace("\"", string.Empty) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(startInfo))
            {
                string file = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return File.Exists(file) ? new FontResolverInfo(file) : null;
            }
        }

        /// <summary>The font file's bytes.</summary>
        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }
    }
}
