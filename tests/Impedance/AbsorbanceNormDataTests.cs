/*
 * Opens the absorbance norm data dialog from the impedance screen's menu on a suite, inside its
 * own settings folder and program domain. It reads the sheet combo's items and selection, then
 * cancels the dialog.
 */
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using Tests.Suite;
using Xunit;
using ZALNERO.Titan.Suite.Impedance;
using static Tests.Suite.SuiteOnScreen;
using ComboBox = System.Windows.Forms.ComboBox;

namespace Tests.Impedance
{
    /// <summary>The absorbance norm data dialog as the impedance screen's menu opens it on the suite.</summary>
    public class AbsorbanceNormDataTests
    {
        [Fact]
        public void TheImpedanceMenusNormDataDialogListsAndSelectsTheDefaultSheet()
        {
            using (new SettingsFolder())
            {
                // The body is passed by name, and nameof keeps the string in step with the method.
                ProgramDomain.Run(typeof(AbsorbanceNormDataTests), nameof(DefaultSheet));
            }
        }

        private static void DefaultSheet()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                string[] sheets = null;
                object selected = null;
                // Answer clicks the menu item and handles the dialog it opens; values read in the
                // handler are asserted only after Cancel has closed it.
                ModalDialog.Answer(Field<ToolStripMenuItem>(module, "absorbanceNormDataToolStripMenuItem").PerformClick, dialog =>
                {
                    var combo = Field<ComboBox>(dialog, "comboBoxDataSheet");
                    sheets = combo.Items.Cast<string>().ToArray();
                    selected = combo.SelectedItem;
                    dialog.CancelButton.PerformClick();
                });

                Assert.Contains("LiuSanfordNorms", sheets);
                Assert.Equal("LiuSanfordNorms", selected);
            }
        }
    }
}
