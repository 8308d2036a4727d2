using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.DPOAE.DPSettingsUI;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.Suite
{
    /// <summary>A dialog's result as a button's click handler leaves it, on the suite.</summary>
    public class DialogResultTests
    {
        [Fact]
        public void TheDpProtocolSetupsCancelAnsweredNoStaysOpenAndYesCloses()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(DialogResultTests), nameof(CancelAnsweredNo));
            }
        }

        private static void CancelAnsweredNo()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                int questions = 0;
                bool closed = false, closedOnNo = true;
                ModalDialog.Answer(Field<ToolStripMenuItem>(module, "protocolSetupToolStripMenuItem").PerformClick, dialog =>
                {
                    if (dialog is ProtocolSetupDialog setup)
                    {
                        setup.FormClosed += (sender, args) => closed = true;
                        // a copy of the protocol shown: a change to cancel
                        Field<Button>(setup, "newButton").PerformClick();
                        Field<Button>(setup, "buttonCancel").PerformClick();
                        closedOnNo = closed;
                        Field<Button>(setup, "buttonCancel").PerformClick();
                    }
                    else
                    {
                        // copy the protocol: Yes; are you sure: No, then Yes
                        string answer = ++questions == 2 ? "No" : "Yes";
                        dialog.Controls.OfType<Button>().Single(button => button.Text == answer).PerformClick();
                    }
                });

                Assert.False(closedOnNo);
                Assert.True(closed);
                Assert.Equal(3, questions);
            }
        }
    }
}
