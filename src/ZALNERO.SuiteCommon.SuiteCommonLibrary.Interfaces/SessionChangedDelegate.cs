/*
 * Signature of ISuiteLogic.SessionsChanged, passing the session to show.
 */
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void SessionsChangedDelegate(ISession sessionToShow);
}
