namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// How far the PC controls an instrument that can also be worked on its own.
    /// </summary>
    public enum PcControlMode
    {
        /// <summary>The PC does not control the instrument.</summary>
        NotControlled,

        /// <summary>The instrument is locked: the PC has it but does not work it.</summary>
        Locked,

        /// <summary>The PC controls the instrument.</summary>
        Controlled,
    }
}
