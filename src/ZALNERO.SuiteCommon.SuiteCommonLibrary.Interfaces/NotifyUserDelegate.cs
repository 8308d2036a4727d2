/*
 * Signature of ISuiteLogic.NotifyUserEvent, passing the same information text that NotifyUser
 * takes.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void NotifyUserDelegate(string information);
}
