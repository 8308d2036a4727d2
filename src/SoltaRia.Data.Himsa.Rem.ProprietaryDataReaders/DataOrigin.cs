namespace SoltaRia.Data.Himsa.Rem.ProprietaryDataReaders
{
    /// <summary>
    /// Implicit values from Ear = 0.
    /// </summary>
    public enum DataOrigin
    {
        Ear,
        Coupler,
        Predicted,
        GainValue, // in XLS only 'MultiSessionGainDifference' has this value in call   //used by 'GainDifference'
        Difference, //not specified in XLS; used by 'RealiseByFF'
        MinimumValue,//not specified in XLS 
        Input,//specified in XLS
        MinimumRefValue,
        TargetData,
    }
}
