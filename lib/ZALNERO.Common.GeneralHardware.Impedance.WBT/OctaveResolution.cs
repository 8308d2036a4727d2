namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The octave bands of wideband data.
    /// </summary>
    public enum OctaveResolution
    {
    }
}
