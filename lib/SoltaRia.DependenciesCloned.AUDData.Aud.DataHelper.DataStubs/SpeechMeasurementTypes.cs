namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs
{
    /// <summary>
    /// Kind of a speech measurement.
    /// </summary>
    internal enum SpeechMeasurementTypes
    {
        Undefined = -1,
        SRT = 0,
        WR1 = 3,
        WR2 = 4,
        WR3 = 5,
    }
}
