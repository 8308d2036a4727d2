/*
 * Holds audiogram session size constants and coded enums for the session's fields. Every coded
 * enum here follows one scheme. Code 0 is unknown, 1 is "none" or "not used", real codes start at
 * 2, and 21 to 23 are user slots. A default-initialised value therefore always reads as the
 * unknown member.
 */
namespace SoltaRia.Data.Himsa
{
    /// <summary>
    /// Several members share a value: ToneAudiogram and StengerAudiogram are 446, DLI and DLF are
    /// 494, SpeechDL and SpeechSRT are 398, and SpeechMCL and SpeechUCL are 214. Converting such a
    /// value back to a name may give either of the pair.
    /// </summary>
    enum TAudioSessionSizes
    {
        AudioSession = 36128,
        Meascond = 206,
        ToneAudiogram = 446,
        ABLBAudiogram = 2126,
        StengerAudiogram = 446,
        DLIAudiogram = 494,
        DLFAudiogram = 494,
        SiSiAudiogram = 542,
        DecayAudiogram = 806,
        SpeechDLAudiogram = 398,
        SpeechSRTAudiogram = 398,
        SpeechMCLAudiogram = 214,
        SpeechUCLAudiogram = 214,
        MeasurementNotes = 404,
        ToneAvgCalcValues = 8
    }

    enum THICondition
    {
        hc_Unknown = 0,
        hc_NoCondition = 1,
        hc_UnAided = 2,
        hc_Aided1 = 3,
        hc_Aided2 = 4,

        hc_User1 = 21,
        hc_User2 = 22,
        hc_User3 = 23
    }

    enum TPointStatus
    {
        ps_Unknown = 0,
        ps_NoStatus = 1,
        ps_AlwaysResponse = 2,
        ps_NoResponse = 3,
        ps_NotMeasureable = 4,
        ps_DidNotTest = 5,
        ps_CouldNotTest = 6,

        ps_User1 = 21,
        ps_User2 = 22,
        ps_User3 = 23
    }

    enum TPresentType
    {
        pt_Unknown = 0,
        pt_NoPresentType = 1,
        pt_Continuos = 2,
        pt_Pulse = 3,
        pt_ABLB = 4,
        pt_AM = 5,
        pt_FM = 6,
        pt_Impulse = 7,
        pt_SiSi = 8,

        pt_User1 = 21,
        pt_User2 = 22,
        pt_User3 = 23
    }

    /// <summary>
    /// Codes 2 to 13 come in groups of three (left, right, binaural) for AC, BC, FF and IP. For a
    /// code c, (c - 2) / 3 picks the group and (c - 2) % 3 the side. For example, so_FFR is 9: 7 /
    /// 3 = 2 gives FF and 7 % 3 = 1 gives right. The REM namespace has its own TSignalOutput with
    /// different codes.
    /// </summary>
    enum TSignalOutput
    {
        so_Unknown = 0,
        so_NoSignalOutput = 1,
        so_ACL = 2,
        so_ACR = 3,
        so_ACBin = 4,
        so_BCL = 5,
        so_BCR = 6,
        so_BCBin = 7,
        so_FFL = 8,
        so_FFR = 9,
        so_FFBin = 10,
        so_IPL = 11,
        so_IPR = 12,
        so_IPBin = 13,

        so_User1 = 21,
        so_User2 = 22,
        so_User3 = 23
    }

    /// <summary>
    /// Here st_Tone is 2, but it is 1 in the REM Format200 TSignalType, so which namespace is in
    /// scope decides the code.
    /// </summary>
    enum TSignalType
    {
        st_Unknown = 0,
        st_NoSignal = 1,
        st_Tone = 2,
        st_Warble = 3,
        st_NBN = 4,
        st_SN = 5,
        st_WN = 6,
        st_PN = 7,
        st_AUX = 8,
        st_MIC = 9,

        st_User1 = 21,
        st_User2 = 22,
        st_User3 = 23
    }

    enum TSpeechThresholdType
    {
        th_Unknown = 0,
        th_NotUsed = 1,
        th_SRT = 2,
        th_SDT = 3,
        th_SAT = 4,

        th_User1 = 21,
        th_User2 = 22,
        th_User3 = 23
    }

    enum TTransCalStand
    {
        tc_Unknown = 0,
        tc_NoTransCalStand = 1,
        tc_ISO389 = 2,
        tc_ISO389_FFEQ = 3,
        tc_ISO7566 = 4,
        tc_ISO7566_FFEQ = 5,
        tc_ISO8798 = 6,
        tc_ISO8798_FFEQ = 7,
        tc_ISO226 = 8,
        tc_ISO226_FFEQ = 9,
        tc_ANSIS36 = 10,
        tc_ANSIS36_FFEQ = 11,

        tc_User1 = 21,
        tc_User2 = 22,
        tc_User3 = 23
    }

    enum TTransType
    {
        tt_Unknown = 0,
        tt_NoTransType = 1,
        tt_TDH39 = 2,
        tt_HDA200 = 3,
        tt_EARTONE3A = 4,
        tt_DT48 = 5,
        tt_TDH49 = 6,
        tt_B71 = 7,
        tt_B72 = 8,
        tt_Beoton = 9,
        tt_Holmberg = 10,

        tt_User1 = 21,
        tt_User2 = 22,
        tt_User3 = 23
    }

    enum TdBWeighting
    {
        dw_Unknown = 0,
        dw_NodBWeighting = 1,
        dw_HTL = 2,
        dw_SPL = 3,
        dw_ABS = 4,
        dw_CSL = 5,

        dw_User1 = 21,
        dw_User2 = 22,
        dw_User3 = 23
    }
}
