namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// Delivers the data of a running TEOAE test.
    /// </summary>
    public delegate void OnTEDataReadyDelegate(RunningData runningData);
}
