/*
 * Keeps one shared XML settings document, loaded from TitanSettings.xml in a directory under the
 * common application data folder, or from an embedded default when that file is absent. Setting
 * the directory normalizes it and reloads at once, and every reload notifies SettingsReloaded
 * subscribers. Save writes the in-memory document back to that directory, including any edits made
 * through Root.
 */
using System;
using System.IO;
using System.Xml;
using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal class LocalSettings : ILocalSettings
    {
        /// <summary>
        /// Single shared instance; the protected constructor sets the default directory, and
        /// through the setter that already performs the first Reload.
        /// </summary>
        public static readonly LocalSettings Instance = new LocalSettings();
        private string localSettingsDirectory;
        private XmlElement localSettingsRoot;
        private readonly XmlDocument localSettingsXml = new XmlDocument();

        protected LocalSettings()
        {
            LocalSettingsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Evrovex\Titan Suite\");
        }

        public string LocalSettingsDirectory
        {
            get { return localSettingsDirectory; }
            set
            {
                this.localSettingsDirectory = value;
                // File paths are built by plain concatenation, so without the trailing backslash
                // the directory would fuse with the file name.
                if (!this.localSettingsDirectory.EndsWith("\\"))
                {
                    this.localSettingsDirectory += "\\";
                }
                this.Reload();
            }
        }

        public XmlElement Root => localSettingsRoot;


        public void Reload()
        {
            if (File.Exists(localSettingsDirectory + "TitanSettings.xml"))
            {
                this.localSettingsXml.Load(localSettingsDirectory + "TitanSettings.xml");
            }
            else
            {
                this.localSettingsXml.LoadXml(Properties.Resources.TitanSettings);
            }

            this.localSettingsRoot = localSettingsXml.DocumentElement;

            // ReSharper disable once UseNullPropagation
            if (SettingsReloaded != null)
            {
                this.SettingsReloaded();
            }
        }

        public void Save()
        {
            if (!Directory.Exists(localSettingsDirectory))
            {
                Directory.CreateDirectory(localSettingsDirectory);
            }

            this.localSettingsXml.Save(this.localSettingsDirectory + "TitanSettings.xml");
        }

        public void Export(XmlElement rootElement)
        {
            throw new NotSupportedException();
        }

        public event ReloadedDelegate SettingsReloaded;
    }
}
