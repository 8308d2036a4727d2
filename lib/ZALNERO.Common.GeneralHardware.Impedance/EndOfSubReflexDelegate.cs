namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Tells the end of one stimulus of a reflex test.
    /// </summary>
    public delegate void EndOfSubReflexDelegate(bool reflexDetected, double meanOfArea, double deviation);
}
