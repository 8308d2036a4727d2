/*
 * Exposes an instrument's DPOAE limits: its frequency and level ranges, its sampling and FFT
 * settings, and its point count. It also gives maximal levels per channel, at one frequency or as
 * an array.
 */
namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// The d p specs of an instrument.
    /// </summary>
    public interface IDPSpecs
    {
        int GetMaximal(int frequency, int channel);

        int[] GetMaximals(int channel);

        int SamplingFrequency { get; }

        int FFTlength { get; }

        int FFTlengthProbeCheck { get; }

        int MinFrequency { get; }

        int MaxFrequency { get; }

        int MinLevel { get; }

        int MaxLevel { get; }

        double BinWidth { get; }

        int MaximumMeasurementPoints { get; }
    }
}
