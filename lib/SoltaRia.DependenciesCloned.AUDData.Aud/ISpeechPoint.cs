namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    /// <summary>
    /// One point of a speech audiogram: presentation level in dB and score in percent.
    /// </summary>
    internal interface ISpeechPoint
    {
        double Intensity { get; }

        double Score { get; }
    }
}
