/*
 * Runs the suite on screen in a domain of its own, inside a SettingsFolder that restores the
 * suite's settings afterwards. It shows the ModuleId.Dp module, answers the change-password dialog
 * its menu opens and sets "4711". It then checks that the protocol setup item is disabled, the
 * unlock item enabled and the password read back by a new SuiteSetting.
 */
using System.Windows.Forms;
using Xunit;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.Suite
{
    /// <summary>
    /// The password settings as a module's menu opens them (PasswordProtection, the suite's,
    /// showing PasswordSettingsDialog), in a domain of its own on the suite's settings folder, which
    /// is left as found.
    /// </summary>
    public class PasswordSettingsTests
    {
        [Fact]
        public void APasswordSetInTheDialogLocksTheModulesSetupAndIsKeptInTheSuitesSettings()
        {
            using (new SettingsFolder())
            {
                // The body is looked up by name through reflection in the new domain, so nameof
                // keeps the name in step with the method.
                ProgramDomain.Run(typeof(PasswordSettingsTests), nameof(SetPassword));
            }
        }

        private static void SetPassword()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                var protocolSetup = Field<ToolStripMenuItem>(module, "protocolSetupToolStripMenuItem");
                Assert.True(protocolSetup.Enabled);
                // With no password set, Password is null and an empty old password is typed.
                string current = suite.Logic.SuiteSetting.Password ?? "";

                // Answer returns only once the dialog has been answered and closed, so the checks
                // below see its effect.
                ModalDialog.Answer(() => Field<ToolStripMenuItem>(module, "changePasswordToolStripMenuItem").PerformClick(), dialog =>
                {
                    Field<System.Windows.Forms.Button>(Assert.IsType<PasswordSettingsDialog>(dialog), "buttonChange").PerformClick();
                    Field<System.Windows.Forms.TextBox>(dialog, "textBoxOldPassword").Text = current;
                    Field<System.Windows.Forms.TextBox>(dialog, "textBoxPassword").Text = "4711";
                    Field<System.Windows.Forms.TextBox>(dialog, "textBoxPasswordConfirm").Text = "4711";
                    Field<System.Windows.Forms.Button>(dialog, "buttonOK").PerformClick();
                });

                Assert.False(protocolSetup.Enabled);
                Assert.True(Field<ToolStripMenuItem>(module, "unlockProtectionToolStripMenuItem").Enabled);
                // A second SuiteSetting instance on the suite's configuration reads the value, not
                // the one the suite holds.
                Assert.Equal("4711", new SuiteSetting(suite.Configuration).Password);
            }
        }
    }
}
