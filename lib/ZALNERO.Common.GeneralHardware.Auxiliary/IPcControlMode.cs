namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The PC control of an instrument that supports it (the Titan does not: it has no such
    /// interface).
    /// </summary>
    public interface IPcControlMode
    {
        /// <summary>Gets or sets how far the PC controls the instrument.</summary>
        PcControlMode PcControlMode { get; set; }
    }
}
