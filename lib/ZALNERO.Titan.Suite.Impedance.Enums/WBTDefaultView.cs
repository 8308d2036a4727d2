namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The view the wideband tympanometry opens on.
    /// </summary>
    public enum WBTDefaultView
    {
        Phase = WbtTympanograms,
        WbtTympanograms = 0,
        Wbt3DGraph = 1,
        WbtAbsorbance = 2,
    }
}
