using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Decides the suite's region (and language) on its start: from the installer's arguments
    /// file when there is one, else by asking the user once when no region was chosen yet.
    /// </summary>
    public class RegionalSettingsDialog : Form
    {
        private readonly ComboBox comboBoxRegion = new ComboBox();

        private RegionalSettingsDialog(IConfiguration configuration)
        {
            Text = configuration.SuiteName;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 90);

            comboBoxRegion.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxRegion.Location = new Point(12, 12);
            comboBoxRegion.Size = new Size(276, 21);
            comboBoxRegion.Items.AddRange(configuration.AvailableRegionCodes.Where(region => region != RegionCode.Unknown).Cast<object>().ToArray());
            if (comboBoxRegion.Items.Count > 0)
            {
                comboBoxRegion.SelectedIndex = 0;
            }

            var buttonOk = new Button { Text = Resources.OkButton, DialogResult = DialogResult.OK, Location = new Point(203, 52), Size = new Size(85, 26) };
            AcceptButton = buttonOk;
            Controls.AddRange(new Control[] { comboBoxRegion, buttonOk });
        }

        private RegionCode SelectedRegion => comboBoxRegion.SelectedItem is RegionCode region ? region : RegionCode.Unknown;

        /// <summary>
        /// The region in force. The arguments file (elements Region and Language) sets region and
        /// language; without it a suite with no region yet asks for one. regionSettingChanged
        /// tells whether the region was set now, so the modules take its defaults.
        /// </summary>
        public static RegionCode CheckRegionalSettings(string installArgumentsFile, ISuiteLogic suiteLogic, LanguageSupport languageSupport, ref bool regionSettingChanged)
        {
            ISuiteSettings settings = suiteLogic.SuiteSetting;
            RegionCode region = RegionCode.Unknown;
            if (File.Exists(installArgumentsFile))
            {
                XmlDocument arguments = XmlHelper.Load(installArgumentsFile);
                region = arguments.DocumentElement.ReadValue("Region", RegionCode.Unknown);
                string language = arguments.DocumentElement.ReadValue("Language", string.Empty);
                if (languageSupport.GetListLanguages().Any(culture => culture.Name == language))
                {
                    settings.Language = language;
                }
            }
            else if (!settings.RegionHasBeenSet && suiteLogic.Configuration.AvailableRegionCodes.Any(code => code != RegionCode.Unknown))
            {
                using (var dialog = new RegionalSettingsDialog(suiteLogic.Configuration))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        region = dialog.SelectedRegion;
                    }
                }
            }

            if (region == RegionCode.Unknown)
            {
                return settings.RegionHasBeenSet ? settings.Region : RegionCode.Unknown;
            }

            regionSettingChanged = !settings.RegionHasBeenSet || settings.Region != region;
            settings.Region = region;
            settings.Save(false);
            return region;
        }
    }
}
