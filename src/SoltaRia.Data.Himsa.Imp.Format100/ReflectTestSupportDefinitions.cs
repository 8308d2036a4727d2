/*
 * Holds code tables for reflex and tympanometry fields. Every enum here reserves -32767 for
 * undefined and numbers its real codes from 1, except that EReflexResult uses 1 for true and 0 for
 * false.
 */
namespace SoltaRia.Data.Himsa.Imp.Format100
{
    enum ERecordMode
    {
        compensated = 1,
        non_Compensated = 2,
        undefined = -32767,
    }

    /// <summary>
    /// False is 0, so a default-initialised EReflexResult reads as impFALSE rather than undefined;
    /// in the other enums here, 0 has no name at all.
    /// </summary>
    enum EReflexResult
    {
        impTRUE = 1,
        impFALSE = 0,
        undefined = -32767,
    }

    enum ESignalOutput
    {
        ipsilateral = 1,
        contralateral = 2,
        undefined = -32767,
    }

    enum ESignalType
    {
        pureTone = 1,
        multiTone = 2,
        narrowBandNoise = 3,
        broadBandNoise = 4,
        lowPassNoise = 5,
        highPassNoise = 6,
        undefined = -32767,
    }

    enum ETympResult
    {
        type_A = 1,
        type_AD = 2,
        type_AS = 3,
        type_B = 4,
        type_C = 5,
        type_D = 6,
        type_E = 7,
        undefined = -32767,
    }

    enum EUnit
    {
        cubicCentiMetre_100 = 1,
        milliLitre_100 = 2,
        milli_mho = 3,
        degree_3600 = 4,
        deka_Pascal = 5,
        undefined = -32767,
    }
}
