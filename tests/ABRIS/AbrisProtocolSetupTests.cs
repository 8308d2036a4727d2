using System;
using System.Reflection;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.SettingsUI;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.ABRIS
{
    /// <summary>
    /// The ABRIS settings dialog as the ABRIS module's protocol setup button opens it on the
    /// suite; in a domain of its own on the suite's settings folder, which is left as found.
    /// </summary>
    public class AbrisProtocolSetupTests
    {
        [Fact]
        public void ACopyOfTheProtocolWithAnotherStimulusIsSavedAndBecomesTheProtocolInUse()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(AbrisProtocolSetupTests), nameof(CopyWithAnotherStimulus));
            }
        }

        private static void CopyWithAnotherStimulus()
        {
            using (var suite = new SuiteOnScreen())
            {
                Control module = suite.Show<Control>(ModuleId.Abr);
                string copy = null;
                ModalDialog.Answer(() => Field<Button>(module, "buttonSetup").PerformClick(), dialog =>
                {
                    if (!(dialog is SettingsDialog settings))
                    {
                        // make a copy of the protocol shown: yes
                        dialog.AcceptButton.PerformClick();
                        return;
                    }

                    Field<Button>(settings, "newButton").PerformClick();
                    copy = Field<ComboBox>(settings, "testComboBox").Text;
                    // the chirp stimulus, chosen as a user chooses it
                    var stimuli = Field<ComboBox>(settings, "stimuliTypeCombo");
                    stimuli.SelectedIndex = stimuli.Items.IndexOf(ABRISConstants.GetStimuliTypeString(StimuliType.Chirp, true));
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(stimuli, new object[] { EventArgs.Empty });
                    Field<Button>(settings, "buttonOK").PerformClick();
                });

                IAbrisProtocolSettings inUse = SettingHolder.Instance().ProtocolSettings;
                Assert.Equal(copy, inUse.Name);
                Assert.Equal(StimuliType.Chirp, inUse.Stimulitype);
                string saved = System.IO.File.ReadAllText(ABRISConstants.ModuleDataPath + ABRISConstants.userProtocolname);
                Assert.Contains(copy, saved);
            }
        }
    }
}
