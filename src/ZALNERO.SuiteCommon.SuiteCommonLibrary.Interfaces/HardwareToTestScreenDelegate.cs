/*
 * Signature of IHardwareConnectionControl.HardwareHasOpenDialog, passing the id of the hardware
 * concerned.
 */
using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void HardwareToTestScreenDelegate(HardwareId hardwareId);
}
