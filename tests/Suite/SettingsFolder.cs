using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Tests.Suite
{
    /// <summary>
    /// A folder the program keeps settings in (by default the suite's settings folder,
    /// TitanConfiguration's SettingsPath under the common application data folder) as a test found
    /// it: Dispose writes back the files the test changed or deleted and removes the files and
    /// folders it added, so a test that runs the program's classes on their own settings leaves the
    /// machine as it was. The suite's settings folder is emptied meanwhile, so the program starts as
    /// on a fresh installation whatever an earlier (broken off) run left there. With a file pattern
    /// only the files it matches are kept (and only folders left empty are removed).
    /// </summary>
    internal sealed class SettingsFolder : IDisposable
    {
        private readonly string root;
        private readonly string pattern;
        private readonly bool existed;
        private readonly List<string> missingFolders = new List<string>();
        private readonly Dictionary<string, byte[]> files;
        private readonly HashSet<string> folders;

        public SettingsFolder()
            : this(new TitanConfiguration.TitanConfiguration().SettingsPath)
        {
            foreach (string file in files.Keys)
            {
                File.Delete(file);
            }
        }

        public SettingsFolder(string folder, string pattern = "*")
        {
            this.pattern = pattern;
            root = Path.GetFullPath(folder.Replace('\\', Path.DirectorySeparatorChar));
            existed = Directory.Exists(root);
            for (string missing = root.TrimEnd(Path.DirectorySeparatorChar); !Directory.Exists(missing); missing = Path.GetDirectoryName(missing))
            {
                missingFolders.Add(missing);
            }

            files = existed ? Directory.GetFiles(root, pattern, SearchOption.AllDirectories).ToDictionary(file => file, File.ReadAllBytes) : new Dictionary<string, byte[]>();
            folders = existed ? new HashSet<string>(Directory.GetDirectories(root, "*", SearchOption.AllDirectories)) : new HashSet<string>();
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
            {
                foreach (string file in Directory.GetFiles(root, pattern, SearchOption.AllDirectories).Where(file => !files.ContainsKey(file)))
                {
                    File.Delete(file);
                }

                foreach (string folder in Directory.GetDirectories(root, "*", SearchOption.AllDirectories).Where(folder => !folders.Contains(folder)).OrderByDescending(folder => folder.Length))
                {
                    if (!Directory.EnumerateFileSystemEntries(folder).Any())
                    {
                        Directory.Delete(folder);
                    }
                }
            }

            foreach (KeyValuePair<string, byte[]> file in files)
            {
                if (!File.Exists(file.Key) || !File.ReadAllBytes(file.Key).SequenceEqual(file.Value))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                    File.WriteAllBytes(file.Key, file.Value);
                }
            }

            foreach (string folder in missingFolders.Where(Directory.Exists))
            {
                if (!Directory.EnumerateFileSystemEntries(folder).Any())
                {
                    Directory.Delete(folder);
                }
            }
        }
    }
}
