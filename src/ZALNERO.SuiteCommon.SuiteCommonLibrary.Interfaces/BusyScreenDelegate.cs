/*
 * Callback signature taking a showSplash flag and an integer type code.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void BusyScreenDelegate(bool showSplash, int type);

}
