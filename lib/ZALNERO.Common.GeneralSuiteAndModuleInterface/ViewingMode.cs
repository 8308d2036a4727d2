namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The view a 3D chart turns to.
    /// </summary>
    public enum ViewingMode
    {
        ThreeDimension,
        Caricature,
        Flipped,
        Pressure,
        FrontView
    }
}
