/*
 * Lists the responses a tone point can record; TonePoint saves the member name as Status text and
 * reads it back, defaulting to Undefined.
 */
namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs
{
    /// <summary>
    /// Response to an audiogram point.
    /// </summary>
    internal enum ThresholdStatus
    {
        Undefined = -1,
        Heard = 0,
        NotHeard = 1,
        NoReaction = 2,
        HeardCenter = 3,
        HeardRight = 4,
        HeardLeft = 5,
        CouldNotTest = 6,
        DidNotTest = 7,
    }
}
