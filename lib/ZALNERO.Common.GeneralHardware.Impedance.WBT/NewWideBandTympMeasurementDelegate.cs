namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers the wideband data of one pressure.
    /// </summary>
    public delegate void NewWideBandTympMeasurementDelegate(WideBandTympSinglePressure data);
}
