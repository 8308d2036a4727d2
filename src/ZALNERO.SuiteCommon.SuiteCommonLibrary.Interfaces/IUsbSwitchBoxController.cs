/*
 * Connects to a switch box, sets single ports on or off, and stores numbered configurations of
 * bool settings, applying one by number.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IUsbSwitchBoxController
    {
        bool Connect();
        void DisConnect();
        bool Connected();
        bool Set(int portIdx, bool state);
        void SetupConfiguration(int configuration, bool[] settings);
        bool SetConfiguration(int configuration);
    }
}
