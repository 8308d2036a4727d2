namespace SoltaRia.Data.Himsa.Rem.ProprietaryTargetReaders
{
    /// <summary>
    /// The reserve gain of a fitting prescription in 5 dB steps; Unknown when none is given.
    /// </summary>
    internal enum ReserveGain
    {
        Unknown = -1,
        Gain0 = 0,
        Gain5,
        Gain10,
        Gain15,
        Gain20,
        Gain25,
    }
}
