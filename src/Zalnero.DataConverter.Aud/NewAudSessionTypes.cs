/*
 * Numeric code sets for audiometry session data: auxiliary parameters, hearing-instrument
 * conditions, point status, presentation, signal output and type, speech thresholds, tone
 * averages, transducer calibration standards and types, and dB weighting, plus a group of
 * RalviNor1 enums. Every prefixed enum except ToneAverageEnum follows one scheme: 0 for unknown, 1
 * for an explicit "none" member, consecutive values after that, and 21 to 23 for three user slots.
 * Because these numbers are written out, reordering or inserting members does not change them. The
 * RalviNor1 enums have no explicit values, so their numbers follow declaration order from 0.
 */
namespace Zalnero.DataConverter.Aud {
    /// <summary>
    /// Values 13 to 20 have no member, so casting 15 to this type yields an unnamed value rather
    /// than an error, and Enum.IsDefined returns false for it; the same holds for the gaps before
    /// 21 in the other prefixed enums.
    /// </summary>
    internal enum AUXParameterEnum {

        ta_Unknown = 0,

        ta_NoAUXParm = 1,

        ta_MonoSyllabicWords = 2,

        ta_MultiSyllabicWords = 3,

        ta_DichoticWords = 4,

        ta_Freiburger = 5,

        ta_Reim = 6,

        ta_Numerals = 7,

        ta_SpondaicWords = 8,

        ta_ConversationalSpeech = 9,

        ta_PhoneticallyBalanced = 10,

        ta_SentenceMaterial = 11,

        ta_BodyParts = 12,

        ta_User1 = 21,

        ta_User2 = 22,

        ta_User3 = 23,
    }


    internal enum HIConditionEnum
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


    /// <summary>
    /// IaAided is 0 and IaUnAided is 1 only because of their order, so inserting a member above
    /// them shifts every later value.
    /// </summary>
    internal enum RalviNor1ConditionEnum
    {
        IaAided,
        IaUnAided,
    }

    internal enum RalviNor1ConductionEnum
    {
        AC,
        BC,
        FF,
        FF_BINARUAL,
    }

    internal enum RalviNor1HistoryEnum
    {
        IaSet0,
        IaSet1,
        IaSet2,
    }

    /// <summary>
    /// Here Right is 0 and Left is 1, while Side in the Imp namespace has Left 1 and Right 2, so
    /// values must be mapped by name and not by casting the number.
    /// </summary>
    internal enum RalviNor1SideEnum
    {
        Right,
        Left,
        Both,
        NotDefined
    }

    /// <summary>
    /// Unknown comes last (8) and not first, so a default(RalviNor1TypeEnum) reads as HL rather
    /// than Unknown.
    /// </summary>
    internal enum RalviNor1TypeEnum
    {
        HL,
        HLmasked,
        MCL,
        MCLmasked,
        UCL,
        UCLmasked,
        SRT,
        SDS,
        Unknown,
    }

    /// <summary>
    /// HeardLeft is 0 here, whereas ThresholdStatus in the general suite enums puts HeardCenter at
    /// 3, HeardRight at 4 and HeardLeft at 5.
    /// </summary>
    internal enum RalviNor1WeberSideEnum
    {
        HeardLeft,
        HeardRight,
        HeardCenter,
        NotDefined
    }


    internal enum PointStatusEnum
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


    internal enum PresentTypeEnum {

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

        pt_User3 = 23,
    }


    /// <summary>
    /// Values 0 to 13 match the member positions of SignalOutput_Type in the Tinnitus format one
    /// for one, so those numbers line up; the user slots 21 to 23 have no counterpart there.
    /// </summary>
    internal enum SignalOutputEnum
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


    internal enum SignalTypeEnum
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
        st_User3 = 23,
    }


    internal enum SpeechThresholdTypeEnum {

        th_Unknown = 0,

        th_NotUsed = 1,

        th_SRT = 2,

        th_SDT = 3,

        th_SAT = 4,

        th_User1 = 21,

        th_User2 = 22,

        th_User3 = 23,
    }


    /// <summary>
    /// Each value is a single bit, so several frequencies combine into one mask: pta_500 | pta_1000
    /// | pta_2000 gives 4 + 16 + 64 = 84, and (mask &amp; pta_1000) != 0 tests for one member. The
    /// highest bit, 32768, still fits in 16 bits.
    /// </summary>
    internal enum ToneAverageEnum
    {      
        pta_125 = 1,       
        pta_250 = 2,       
        pta_500 = 4,       
        pta_750 = 8,       
        pta_1000 = 16,     
        pta_1500 = 32,     
        pta_2000 = 64,     
        pta_3000 = 128,    
        pta_4000 = 256,    
        pta_6000 = 512,    
        pta_8000 = 1024,   
        pta_12000 = 2048,  
        pta_16000 = 4096,   
        pta_User1 = 8192,   
        pta_User2 = 16384,   
        pta_User3 = 32768
    }


    internal enum TransCalibrationStandardEnum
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


    /// <summary>
    /// The numbers differ from the other transducer enums in this document: tt_TDH39 is 2 here,
    /// TDH39 is at position 4 in Transducer_Type, and TransducerTypes.TDH39 is 1.
    /// </summary>
    internal enum TransTypeEnum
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


    /// <summary>
    /// Values 0 to 5 match the positions of dBweighting_Type in the audiogram format, with dw_HTL
    /// at 2 where that enum has HL, but the user slots differ: dw_User1 is 21 here and User1 is 6
    /// there.
    /// </summary>
    internal enum dBWeightingEnum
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
