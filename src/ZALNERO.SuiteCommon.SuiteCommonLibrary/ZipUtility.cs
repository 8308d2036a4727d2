/*
 * Packs files into a single zip archive and unpacks an archive into a folder using SharpZipLib
 * streams. ZipFiles stores each file under its bare file name and copies it in 4096-byte blocks.
 * UnZipFile reads entries in order, skips any whose path resolves outside the target folder,
 * recreates subfolders, and copies data in 2048-byte blocks. Unzipping reports errors as false,
 * while zipping lets exceptions propagate.
 */
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;
using System;
using System.IO;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary
{
    public static class ZipUtility
    {
        /// <summary>
        /// Returns true once the archive is written. An error while creating the output file or
        /// opening a source file throws rather than returning false.
        /// </summary>
        public static bool ZipFiles(string[] sourceFiles, string outPutFileName)
        {
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(outPutFileName)))
            {
                zipStream.SetLevel(Deflater.BEST_COMPRESSION);
                byte[] buffer = new byte[4096];
                foreach (string fileName in sourceFiles)
                {
                    // Null and empty names are skipped. Any other name must refer to an existing
                    // file, or OpenRead throws.
                    if (fileName?.Length > 0)
                    {
                        // Only the file name is kept, so sources with the same name in different
                        // folders produce entries with the same name. Each entry is stamped with
                        // the current time, not the file's own time.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(fileName))
                        {
                            DateTime = DateTime.Now
                        };
                        zipStream.PutNextEntry(entry);
                        // We could read the file to a array in memory 
                        // and save the content with zipStream.Write()
                        // but that's much slower
                        using (FileStream fileReader = File.OpenRead(fileName))
                        {
                            int length;
                            // The last Read returns 0 and writes an empty block, which adds
                            // nothing to the entry before the loop ends.
                            do
                            {
                                length = fileReader.Read(buffer, 0, buffer.Length);
                                zipStream.Write(buffer, 0, length);
                            } while (length > 0);
                        }
                    }
                }

                // Finish writes the archive's central directory. Disposing the stream at the end
                // of the using block then closes the output file.
                zipStream.Finish();
                zipStream.Close();
            }
            return true;
        }

        /// <summary>
        /// Unpacks the zip file to outputdir.
        /// Only files are unpacked, empty or foldernames are ignored.
        /// </summary>
        /// <param name="zipFileName"></param>
        /// <param name="outPutDir"></param>
        /// <returns></returns>
        public static bool UnZipFile(string zipFileName, string outPutDir)
        {
            // A missing archive returns false before the output folder is touched.
            if (!File.Exists(zipFileName))
            {
                return false;
            }

            try
            {
                using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipFileName)))
                {
                    ZipEntry entry;
                    while ((entry = zipStream.GetNextEntry()) != null)
                    {
                        Console.WriteLine(entry.Name);

                        // The entry name is joined to the folder with a backslash and resolved. An
                        // entry such as "..\a.txt" resolves above outPutDir and is skipped, while
                        // "sub\a.txt" stays inside and is extracted.
                        if (!IsInsideFolder(outPutDir, outPutDir + "\\" + entry.Name))
                        {
                            continue;
                        }

                        // A folder entry like "docs/" gives directory "docs" and an empty file
                        // name, so it only creates the folder. "docs/a.txt" creates the folder and
                        // then the file.
                        string directoryName = Path.GetDirectoryName(entry.Name);
                        string fileName = Path.GetFileName(entry.Name);

                        // Create Directory if any.
                        if(!string.IsNullOrEmpty(directoryName))
                            Directory.CreateDirectory(outPutDir + "\\" + directoryName);
                        
                        // Create file if supplied
                        if (fileName != String.Empty)
                        {
                            // File.Create overwrites any existing file with that name. Read on the
                            // zip stream returns data only for the current entry and returns 0 at
                            // its end.
                            using (FileStream streamWriter = File.Create(outPutDir + "\\" + entry.Name))
                            {
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    int size = zipStream.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any error, such as a corrupt archive or a locked file, stops extraction with
                // false. Files already written stay in place.
                return false;
            }

            return true;
        }

        /// <summary>
        /// A separator is appended to the base before resolving, so "C:\out" matches "C:\out\x" but
        /// not "C:\outside\x". The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string fullBase = Path.GetFullPath(baseDir + "\\");
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
    }
}
