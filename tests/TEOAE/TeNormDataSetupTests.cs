/*
 * Drives the TE module's Setup menu on the suite to create a norm data sheet, add one row, set its
 * stimulus level and save. It then reads the file back and checks that the saved sheet is the one
 * both the manager and the user settings select. A second run names a new sheet like the saved one
 * and cancels, which must leave the file's row in place.
 */
using System;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TESettingsUI;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using Settings = ZALNERO.TEOAE.TEMainUI.Properties.Settings;

namespace Tests.TEOAE
{
    /// <summary>
    /// The TE norm data setup (NormDataSetupDialog) as the TE module's Setup menu opens it on
    /// the suite; in a domain of its own on the suite's settings folder, which is left as found.
    /// </summary>
    public class TeNormDataSetupTests
    {
        [Fact]
        public void ANewSheetWithARowIsSavedAndBecomesTheSheetTheResultsAreDrawnWith()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(TeNormDataSetupTests), nameof(NewSheet));
            }
        }

        private static void NewSheet()
        {
            using (var suite = new SuiteOnScreen())
            {
                Control module = suite.Show<Control>(ModuleId.Te);
                // A random suffix keeps the name apart from any sheet already in the suite's
                // settings folder.
                string name = "Adults " + Guid.NewGuid().ToString("N").Substring(0, 6);
                string file = null;
                // The callback answers each dialog that opens. The name prompt raised by New Sheet
                // gets the name and is accepted. The setup dialog gets New Sheet clicked, its file
                // path noted, and then the caller's steps.
                void NewSheetNamed(Action<NormDataSetupDialog> then) => ModalDialog.Answer(() => Field<ToolStripMenuItem>(module, "templateSetupToolStripMenuItem").PerformClick(), dialog =>
                {
                    if (dialog is EnterFileName sheetName)
                    {
                        Field<TextBox>(sheetName, "textBoxName").Text = name;
                        sheetName.AcceptButton.PerformClick();
                        return;
                    }

                    var setup = Assert.IsType<NormDataSetupDialog>(dialog);
                    Field<Button>(setup, "buttonNewSheet").PerformClick();
                    file = setup.DataPath + name + ".xml";
                    then(setup);
                });

                NewSheetNamed(setup =>
                {
                    Assert.Equal(name, Field<ComboBox>(setup, "comboBoxDataSheet").Text);
                    Field<TextBox>(setup, "txtCF").Text = "1000";
                    Field<TextBox>(setup, "textBoxMean").Text = "5.5";
                    Field<Button>(setup, "buttonAddSave").PerformClick();
                    Assert.Single(Field<ListView>(setup, "listViewNormDataList").Items);
                    Field<TextBox>(setup, "txtStimLevel").Text = "83";
                    Field<Button>(setup, "buttonOK").PerformClick();
                });

                TENormDataCollection saved = TENormDataCollection.Load(file);
                Assert.Equal(83, saved.StimLevel);
                var row = (TENormDataLine)Assert.Single(saved.Items);
                Assert.Equal(1000, row.CF);
                Assert.Equal(5.5, row.Mean);
                // GetNormData with an empty name returns the sheet just saved.
                Assert.Equal(saved.Guid, TestManager.Instance(suite.Configuration).GetNormData("").Guid);
                Assert.Equal(saved.Guid, Settings.Default.SelectedNormDataSetGuid);

                // a new sheet named like the saved one, cancelled, leaves the saved sheet's row
                NewSheetNamed(setup => Field<Button>(setup, "buttonCancel").PerformClick());
                Assert.Single(TENormDataCollection.Load(file).Items);
            }
        }
    }
}
