using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The probe's state changed during a test.
    /// </summary>
    public delegate void ProbeStatusChangedHandler(ProbeStatus status);
}
