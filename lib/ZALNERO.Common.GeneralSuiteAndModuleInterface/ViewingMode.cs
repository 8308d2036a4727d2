namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// How the wideband tympanometry 3D graph is looked at: the default perspective (Caricature,
    /// also ThreeDimension), turned to show absorbance over frequency (Flipped) or over pressure
    /// (Pressure), or from the front. The members are declared in ascending order of their numbers
    /// (as unsigned), each number's main name placed where Enum.ToString looks first, so ToString
    /// gives the main name whatever name a value was set under.
    /// </summary>
    public enum ViewingMode
    {
        Caricature = 0,
        ThreeDimension = Caricature,
        Flipped = 1,
        Pressure = 2,
        FrontView = 3,
    }
}
