// Stand-in for Chilkat.Mht, the MHT (web archive) component of the Chilkat library (a commercial
// library no package registry serves). It unpacks a web archive held in a string: the HTML page
// to a file and the other parts (images, style sheets) beside it, with the page's links to them
// pointed at the unpacked files. The component must be unlocked with a purchased unlock code; the
// stand-in holds no purchase, so no code unlocks it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Chilkat
{
    /// <summary>
    /// Unpacks MHT (MIME multipart/related) web archives.
    /// </summary>
    public class Mht
    {
        /// <summary>
        /// Unlocks the component with a purchased unlock code: false, since the stand-in knows of
        /// no purchase.
        /// </summary>
        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        /// <summary>
        /// Writes the archive's HTML part to <paramref name="htmlFilename"/> in
        /// <paramref name="unpackDir"/> and its other parts into <paramref name="partsSubDir"/>
        /// (relative to <paramref name="unpackDir"/>, or absolute); the page's references to the
        /// parts' locations are replaced by the files' paths. False when the text holds no HTML part.
        /// </summary>
        public bool UnpackMHTString(string mhtString, string unpackDir, string htmlFilename, string partsSubDir)
        {
            if (string.IsNullOrEmpty(mhtString))
            {
                return false;
            }

            List<MimePart> parts = Split(mhtString);
            MimePart page = parts.FirstOrDefault(part => part.ContentType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase));
            if (page == null)
            {
                return false;
            }

            string partsDir = Path.Combine(unpackDir, partsSubDir ?? string.Empty);
            Directory.CreateDirectory(unpackDir);
            Directory.CreateDirectory(partsDir);
            string html = Encoding.UTF8.GetString(page.Body);
            int number = 0;
            foreach (MimePart part in parts.Where(part => part != page))
            {
                string name = (number++).ToString() + "_" + SafeName(part.Location);
                string path = Path.Combine(partsDir, name);
                File.WriteAllBytes(path, part.Body);
                if (!string.IsNullOrEmpty(part.Location))
                {
                    html = html.Replace(part.Location, new Uri(path).AbsoluteUri);
                }
            }

            File.WriteAllText(Path.Combine(unpackDir, htmlFilename), html, Encoding.UTF8);
            return true;
        }

        private static List<MimePart> Split(string text)
        {
            List<MimePart> parts = new List<MimePart>();
            Match boundary = Regex.Match(text, "boundary=\"?([^\";\r\n]+)\"?", RegexOptions.IgnoreCase);
            if (!boundary.Success)
            {
                parts.Add(MimePart.Parse(text));
                return parts;
            }

            string[] sections = text.Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None);
            for (int i = 1; i < sections.Length; i++)
            {
                if (sections[i].StartsWith("--", StringComparison.Ordinal))
                {
                    break;
                }

                parts.Add(MimePart.Parse(sections[i].TrimStart('\r', '\n')));
            }

            return parts;
        }

        private static string SafeName(string location)
        {
            string name = string.IsNullOrEmpty(location) ? "part" : location.Split('/', '\\').Last();
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }

            return name.Length == 0 ? "part" : name;
        }

        /// <summary>
        /// One part of the archive: its type, location and decoded body.
        /// </summary>
        private sealed class MimePart
        {
            public string ContentType { get; private set; } = "text/html";

            public string Location { get; private set; }

            public byte[] Body { get; private set; }

            public static MimePart Parse(string text)
            {
                MimePart part = new MimePart();
                int split = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                int gap = 4;
                if (split < 0)
                {
                    split = text.IndexOf("\n\n", StringComparison.Ordinal);
                    gap = 2;
                }

                string headers = split < 0 ? string.Empty : text.Substring(0, split);
                string body = split < 0 ? text : text.Substring(split + gap);
                string encoding = string.Empty;
                foreach (string header in Regex.Replace(headers, "\r?\n[ \t]+", " ").Split('\n').Select(line => line.Trim()))
                {
                    int colon = header.IndexOf(':');
                    if (colon <= 0)
                    {
                        continue;
                    }

                    string name = header.Substring(0, colon).Trim();
                    string value = header.Substring(colon + 1).Trim();
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        part.ContentType = value;
                    }
                    else if (name.Equals("Content-Location", StringComparison.OrdinalIgnoreCase))
                    {
                        part.Location = value;
                    }
                    else if (name.Equals("Content-Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                    {
                        encoding = value.ToLowerInvariant();
                    }
                }

                part.Body = Decode(body, encoding);
                return part;
            }

            private static byte[] Decode(string body, string encoding)
            {
                if (encoding == "base64")
                {
                    return Convert.FromBase64String(Regex.Replace(body, "\\s", string.Empty));
                }

                if (encoding == "quoted-printable")
                {
                    string joined = Regex.Replace(body, "=\r?\n", string.Empty);
                    List<byte> bytes = new List<byte>();
                    for (int i = 0; i < joined.Length; i++)
                    {
                        if (joined[i] == '=' && i + 2 < joined.Length && Uri.IsHexDigit(joined[i + 1]) && Uri.IsHexDigit(joined[i + 2]))
                        {
                            bytes.Add(Convert.ToByte(joined.Substring(i + 1, 2), 16));
                            i += 2;
                        }
                        else
                        {
                            bytes.AddRange(Encoding.UTF8.GetBytes(joined[i].ToString()));
                        }
                    }

                    return bytes.ToArray();
                }

                return Encoding.UTF8.GetBytes(body);
            }
        }
    }
}
