namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.Types.Signal
{
    /// <summary>
    /// Stimulus signal of an audiogram curve, named as the audiogram documents store it.
    /// </summary>
    internal enum InputTypes
    {
        Undefined = -1,
        Tone = 0,
        WarbleTone = 1,
        NB = 2,
        WN = 3,
        SN = 4,
        CD = 5,
        MIC = 6,
        Wavefile = 7,
        TEN_Noise = 8,
        PedNoise = 9,
    }
}
