namespace ZALNERO.IMP.ImpTestUIPrint.Data
{
    /// <summary>
    /// The angle a 3D wideband tympanogram is printed from: as on the screen, or isometric.
    /// </summary>
    public enum ViewAngle
    {
        Screen = 0,
        Isometric = 1,
    }
}
