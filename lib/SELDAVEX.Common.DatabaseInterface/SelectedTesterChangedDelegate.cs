/*
 * Signature of ITesterManager.SelectedTesterChanged; listeners receive one ITester.
 */
namespace SELDAVEX.Common.DatabaseInterface
{
    public delegate void SelectedTesterChangedDelegate(ITester selectedTester);
}
