namespace ImpTestUI
{
    /// <summary>
    /// The zoom of a tympanogram's admittance scale: the number is the power of two the scale is
    /// multiplied by (-1: half, 0: as measured, 1: twice ...). The tympanogram views name the steps
    /// by their percentage (x100), by the factor (Zoom2) or by the scale (_05); those names share
    /// the step's number.
    /// </summary>
    public enum TympZoomIndex
    {
        x100 = Default,
        Default = 0,
        _1 = Default,
        x200 = Zoom2,
        Zoom2 = 1,
        _2 = Zoom2,
        x400 = Zoom4,
        Zoom4 = 2,
        _4 = Zoom4,
        _8 = Zoom8,
        Zoom8 = 3,
        Zoom16 = 4,
        _16 = Zoom16,
        Zoom32 = 5,
        _32 = Zoom32,
        _64 = Zoom64,
        Zoom64 = 6,
        Zoom128 = 7,
        _025 = -2,
        Zoom1 = -1,
        x50_100_200 = Zoom1,
        _05 = Zoom1,
    }
}
