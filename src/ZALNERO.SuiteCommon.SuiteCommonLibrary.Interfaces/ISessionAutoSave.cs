/*
 * Exposes a single settable IsAutoSaved flag.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface ISessionAutoSave
    {
        bool IsAutoSaved { get; set; }
    }
}
