/*
 * Activates and deactivates tester handling, using a write-only delegate that returns an ITester.
 */
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate ITester SelectTesterDelegate();

    public interface ITesterLogic
    {
        SelectTesterDelegate SelectTesterDelegate { set; }
        void Activate();
        void Deactivate();
    }
}
