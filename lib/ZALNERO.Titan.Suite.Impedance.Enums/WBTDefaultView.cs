namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The view the wideband tympanometry opens on, numbered as the settings page lists them and as the
    /// view's tabs stand (3D graph, tympanograms, absorbance); the view names each tab by another name.
    /// </summary>
    public enum WBTDefaultView
    {
        Tymp = Wbt3DGraph,
        Wbt3DGraph = 0,
        Phase = WbtTympanograms,
        WbtTympanograms = 1,
        Absorbance = WbtTympanograms,
        WbtAbsorbance = 2,
        Tymp3D = WbtAbsorbance,
    }
}
