using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The states of the probe in a TEOAE test.
    /// </summary>
    public enum ProbeStatus
    {
    }
}
