/*
 * Checks SuiteSetting on the suite's settings folder. Each test wraps its work in a
 * SettingsFolder, which empties the folder so that the settings start as on a new installation,
 * and restores the folder afterwards. One test saves a changed language and reads it back through
 * a second SuiteSetting; the other checks that the default client data path counts as no custom
 * one.
 */
using Xunit;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;

namespace Tests.Suite
{
    /// <summary>
    /// The suite's settings (SuiteSetting) on the suite's settings folder, which is left as found.
    /// </summary>
    public class SuiteSettingTests
    {
        [Fact]
        public void ASavedChangeLeavesNoUnsavedSettings()
        {
            using (new SettingsFolder())
            {
                var settings = new SuiteSetting(new TitanConfiguration.TitanConfiguration());
                settings.Language = "de";
                Assert.True(settings.HasUnsavedSettings);

                settings.Save();

                Assert.False(settings.HasUnsavedSettings);
                // A new SuiteSetting reads what was saved, so this proves that Save wrote the
                // value and not only that it cleared the unsaved flag.
                Assert.Equal("de", new SuiteSetting(new TitanConfiguration.TitanConfiguration()).Language);
            }
        }

        [Fact]
        public void TheDefaultClientDataFolderIsNoCustomOne()
        {
            using (new SettingsFolder())
            {
                var settings = new SuiteSetting(new TitanConfiguration.TitanConfiguration());

                Assert.False(settings.IsUsingCustomClientDataPath);
                settings.ClientDataPath = "/tmp/Clients";
                Assert.True(settings.IsUsingCustomClientDataPath);
            }
        }
    }
}
