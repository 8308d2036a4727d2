/*
 * Packs a list of files into one zip archive, and extracts a zip archive into a folder, using
 * SharpZipLib streams. Both methods report success as a bool and turn any exception into false
 * instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ZALNERO.Titan.Suite.Impedance
{
    public static class ZipUtil
    {
        public static bool ZipFiles (List<string> sourceFiles, string outPutFileName)
        {
            try
            {
                using (ZipOutputStream zipout = new ZipOutputStream(File.Create(outPutFileName)))
                {
                    zipout.SetLevel(9);
                    byte[] buffer = new byte[4096];

                    foreach (string file in sourceFiles)
                    {
                        // Entries use only the file name, so folder structure is dropped. The
                        // entry timestamp is the time of zipping, not the file's own time.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                        entry.DateTime = DateTime.Now;
                        zipout.PutNextEntry(entry);

                        using (FileStream fs = File.OpenRead(file))
                        {
                            int sourceBytes;
                            // The final Read returns 0, and writing zero bytes adds nothing before
                            // the loop ends.
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                zipout.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }

                    zipout.Finish();
                    zipout.Close();
                }
                
                return true;
            } catch (Exception) { }
            return false;
        }

        public static bool UnZipFile (string zipFileName, string outPutDir)
        {
            // Returns false without touching the output folder when the archive does not exist.
            if (File.Exists(zipFileName))
            {
                try
                {
                    using (ZipInputStream zipstream = new ZipInputStream(File.OpenRead(zipFileName)))
                    {
                        ZipEntry zipentry;

                        while ((zipentry = zipstream.GetNextEntry()) != null)
                        {
                            Console.WriteLine(zipentry.Name);

                            string filePath = outPutDir;
                            string fileName = Path.GetFileName(zipentry.Name);

                            if (filePath.Length > 0)
                                Directory.CreateDirectory(outPutDir);

                            // Entries without a file-name part, such as folder entries, write
                            // nothing.
                            if (fileName != String.Empty)
                            {
                                // Entries with rooted names, or whose resolved path falls outside
                                // the output folder (for example a name beginning with ..\), are
                                // skipped.
                                if (Path.IsPathRooted(zipentry.Name))
                                    continue;

                                string basePath = Path.GetFullPath(outPutDir + "\\");
                                string targetPath = Path.GetFullPath(outPutDir + "\\" + zipentry.Name);
                                if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                                    continue;

                                using (FileStream streamWriter = File.Create(targetPath))
                                {
                                    int size = 2048;
                                    byte[] data = new byte[2048];

                                    // Copies the current entry's data in 2048-byte chunks until
                                    // Read returns 0 at the end of the entry.
                                    while (true)
                                    {
                                        size = zipstream.Read(data, 0, data.Length);
                                        if (size > 0)
                                            streamWriter.Write(data, 0, size);
                                        else
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
                catch (Exception){ }
            }
            return false;
        }
    }
}
