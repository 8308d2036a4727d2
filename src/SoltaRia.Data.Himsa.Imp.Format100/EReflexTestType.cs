/*
 * Reflex test kinds are numbered from 1, and -32767 marks an undefined value.
 */
namespace SoltaRia.Data.Himsa.Imp.Format100
{
    enum EReflexTestType
    {
        fixedLevel = 1,
        autoThresholdSearch = 2,
        sequence = 3,
        multiplexed = 4,
        reflex = 5,
        decay = 6,
        latency = 7,
        undefined = -32767,
    }
}
