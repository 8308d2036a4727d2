using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Tells the new probe state.
    /// </summary>
    public delegate void ProbeStatusChangedDelegate(ProbeStatus status);
}
