/*
 * Declares the callback signatures for hardware disconnection, license changes, protocol settings,
 * probe and shoulder-box status, and per-test notifications.
 */
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.DPOAE.DPTestLogic
{
    public delegate void HardwareDisconnected();

    public delegate void LicenseChangeDelegate();

    public delegate void ProtocolHandler(DPOAE.Data.DPSettings.ProtocolSettings settings);

    public delegate void ProbeStatusChanged(ProbeStatus status);

    public delegate void ShoulderBoxChanged(ShoulderBoxStatus status);

    public delegate void TestHandler(Test test);
}
