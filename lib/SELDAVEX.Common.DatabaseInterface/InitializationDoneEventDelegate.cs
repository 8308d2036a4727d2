/*
 * Signature of ITesterManager.InitializationDoneEvent: no arguments, nothing returned.
 */
namespace SELDAVEX.Common.DatabaseInterface
{
    public delegate void InitializationDoneEventDelegate();
}
