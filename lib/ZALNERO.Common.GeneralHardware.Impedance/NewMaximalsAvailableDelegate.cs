using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Tells that new maximal levels can be read.
    /// </summary>
    public delegate void NewMaximalsAvailableDelegate(ShoulderBoxStatus shoulderBoxStatus);
}
