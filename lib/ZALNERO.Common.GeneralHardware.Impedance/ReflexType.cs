using ZALNERO.Common.GeneralHardware.Impedance.WBT;

namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The kinds of reflex test.
    /// </summary>
    public enum ReflexType
    {
    }
}
