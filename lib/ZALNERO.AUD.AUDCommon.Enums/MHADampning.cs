namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The damping of the hearing aid simulation's secondary filter, in dB per octave.
    /// </summary>
    public enum MHADampning
    {
        None,
        Six,
        Twelve,
        Eighteen,
        Twentyfour,
    }
}
