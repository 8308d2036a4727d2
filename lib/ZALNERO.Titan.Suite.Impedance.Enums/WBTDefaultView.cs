namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The view the wideband tympanometry opens on.
    /// </summary>
    public enum WBTDefaultView
    {
        Phase = WbtTympanograms,
        WbtTympanograms = 0,
        Tymp = WbtTympanograms,
        Wbt3DGraph = 1,
        Tymp3D = Wbt3DGraph,
        WbtAbsorbance = 2,
        Absorbance = WbtAbsorbance,
    }
}
