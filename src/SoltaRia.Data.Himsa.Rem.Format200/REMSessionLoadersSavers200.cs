/*
 * Holds code tables for REM session records: signal, battery, instrument type, fitting rule,
 * output, measurement mode and measurement. Most of these enums number their codes from 1, keep
 * user slots after the built-in codes, and mark an unused or undefined value with -32767.
 * FreqMeasTypes instead runs from 0 to 3 and has no marker for undefined.
 */
namespace SoltaRia.Data.Himsa.Rem.Format200
{
    /// <summary>
    /// Codes 1 to 8 are fixed signal kinds and 9 to 11 are user slots. Codes here differ from the
    /// audiogram TSignalType, where st_Tone is 2, so the namespace decides which table applies.
    /// </summary>
    enum TSignalType
    {
        st_Tone = 1, //24 bytes
        st_Warble = 2,
        st_NarrNoise = 3,
        st_TwoTone = 4,
        st_WhiteNoise = 5,
        st_PinkNoise = 6,
        st_SpeechNoise = 7,
        st_Patient = 8,

        st_User1 = 9,
        st_User2 = 10,
        st_User3 = 11,

        st_NU = -32767
    }


    /// <summary>
    /// Code 1 means no battery, so 0 has no name and a default-initialised value matches no member.
    /// </summary>
    enum TBattType
    {
        bt_None = 1,
        bt_Mercury = 2,
        bt_ZincAir = 3,
        bt_OtherType = 4,
        bt_User1 = 5,
        bt_User2 = 6,
        bt_User3 = 7,
        bt_NU = -32767
    }

    /// <summary>
    /// As with TBattType, 1 means none and 0 has no name.
    /// </summary>
    enum TBattPill
    {
        bp_None = 1,
        bp_Bat312 = 2,
        bp_Bat13 = 3,
        bp_Bat230 = 4,
        bp_Bat675 = 5,
        bp_User1 = 6,
        bp_User2 = 7,
        bp_User3 = 8,
        bp_NU = -32767
    }


    enum THIType
    {
        hit_ITE = 1,
        hit_BTE = 2,
        hit_ITC = 3,
        hit_MITC = 4,
        hit_Body = 5,
        hit_User1 = 6,
        hit_User2 = 7,
        hit_User3 = 8,
        hit_User4 = 9,
        hit_User5 = 10,
        hit_Undefined = -32767
    }


    /// <summary>
    /// Built-in rules run from 1 to 11 and user rules from 100 to 109. A check such as value &gt;=
    /// 100 can therefore tell user slots from built-in rules, and 12 to 99 are unnamed.
    /// </summary>
    enum TFittingRule
    {
        fr_POGO = 1,
        fr_POGOII = 2,
        fr_NAL = 3,
        fr_NALProf = 4,
        fr_Berger = 5,
        fr_HalfGain = 6,
        fr_ThirdGain = 7,
        fr_DSL = 8,
        fr_LIBBY = 9,
        fr_Byrne = 10,
        ft_CoxMSU = 11,
        fr_User1 = 100,
        fr_User2 = 101,
        fr_User3 = 102,
        fr_User4 = 103,
        fr_User5 = 104,
        fr_User6 = 105,
        fr_User7 = 106,
        fr_User8 = 107,
        fr_User9 = 108,
        fr_User10 = 109,
        fr_Undefined = -32767
    }


    /// <summary>
    /// Codes 4 to 6 repeat the box and free-field outputs of codes 1 to 3 with a coil variant
    /// added, and 7 to 10 follow.
    /// </summary>
    enum TSignalOutput
    {
        so_InternalBox = 1,
        so_ExternalBox = 2,
        so_FF = 3,
        so_InternalBoxCoil = 4,
        so_ExternalBoxCoil = 5,
        so_FFCoil = 6,
        so_AC = 7,
        so_User1 = 8,
        so_User2 = 9,
        so_User3 = 10,
        so_NU = -32767
    }

    enum TMeasMode
    {
        mm_Sweep = 1,
        mm_FFT = 2,
        mm_TimeMeas = 3,
        mm_Battery = 4,
        mm_User1 = 5,
        mm_User2 = 6,
        mm_User3 = 7,
        mm_NU = -32767
    }



    /// <summary>
    /// Built-in measurements run from 1 to 18, with user slots at 19 to 21 and meas_InsertGain_U
    /// alone at 50.
    /// </summary>
    enum TMeasurement
    {
        meas_AudHand = 1,
        meas_TargHand = 2,
        meas_UnAided = 3,
        meas_OcclResp = 4,
        meas_InsertGain_C = 5,
        meas_AidedResp = 6,
        meas_InputOutput = 7,
        meas_HarmDist = 8,
        meas_OcclEff = 9,
        meas_RECD = 10,
        meas_SPL90 = 11,
        meas_FOG = 12,
        meas_FreqResp = 13,
        meas_BattCurr = 14,
        meas_InterDist = 15,
        meas_EquivNoise = 16,
        meas_AttackRec = 17,
        meas_IndCoil = 18,
        meas_User1 = 19,
        meas_User2 = 20,
        meas_User3 = 21,
        //Additional Meas added v2.1, using the Real Ear machine’s own terminology 
        meas_InsertGain_U = 50,
        meas_NU = -32767
    }

    /// <summary>
    /// The names here match four members of the REM TestType in the data readers namespace, but the
    /// numbers differ. REAR is 3 here and 1 there, and REOR is 1 here and 5 there, so convert by
    /// name, not by number.
    /// </summary>
    enum FreqMeasTypes
    {
        REUR = 0,
        REOR = 1,
        REIR = 2,
        REAR = 3
    }
}
