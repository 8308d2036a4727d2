using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.DPOAE.DPSettingsUI;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.DPOAE
{
    /// <summary>
    /// The DPOAE settings dialogs as the DPOAE module's Setup menu opens them on the suite;
    /// in a domain of their own on the suite's settings folder, which is left as found.
    /// </summary>
    public class DpProtocolSetupTests
    {
        [Fact]
        public void AProtocolCopiedInTheSetupWithATestRenamedInItsSettingsIsSavedWithTheModulesProtocols()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(DpProtocolSetupTests), nameof(CopyAndRename));
            }
        }

        private static void CopyAndRename()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                string copy = null;
                ModalDialog.Answer(() => Field<ToolStripMenuItem>(module, "protocolSetupToolStripMenuItem").PerformClick(), dialog =>
                {
                    if (dialog is ProtocolSetupDialog setup)
                    {
                        // a copy of the protocol shown (the factory's are locked), its tests set, saved with OK
                        Field<Button>(setup, "newButton").PerformClick();
                        copy = setup.SelectedProtocol.Name;
                        Field<Button>(setup, "settingsButton").PerformClick();
                        Field<Button>(setup, "buttonOk").PerformClick();
                    }
                    else if (dialog is SettingsDialog settings)
                    {
                        Field<ListView>(settings, "testListView").Items[0].Selected = true;
                        Control editor = new[] { Field<Control>(settings, "dpGramControl"), Field<Control>(settings, "dpIoControl") }.Single(shown => shown.Parent != null);
                        Field<TextBox>(editor, "nameOfSelectedTestTextBox").Text = "Right ear first";
                        Field<Button>(settings, "buttonOK").PerformClick();
                    }
                    else
                    {
                        // copy the protocol shown: yes
                        dialog.AcceptButton.PerformClick();
                    }
                });

                Assert.NotNull(copy);
                string saved = File.ReadAllText(Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "Protocols.xml"));
                Assert.Contains(copy, saved);
                Assert.Contains("Right ear first", saved);
            }
        }
    }
}
