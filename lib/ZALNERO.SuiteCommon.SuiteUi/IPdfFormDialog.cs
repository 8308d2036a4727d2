using System.Windows.Forms;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// A dialog that fills in a printed form from the client's sessions and saves it as a PDF.
    /// </summary>
    public interface IPdfFormDialog
    {
        DialogResult ShowDialog();
    }
}
