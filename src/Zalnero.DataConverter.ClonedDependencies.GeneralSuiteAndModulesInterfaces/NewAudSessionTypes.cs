/*
 * Code sets for the general suite session model, covering curve kinds, ear sides, conduction,
 * input signals, measurement and test types, scoring, speech material, region codes, transducers
 * and viewing modes. Many of them reserve -1 for Undefined or Unknown and start real members at 0.
 * In those types a field that was never set, which holds 0, reads as the first real member and not
 * as the undefined one.
 */
namespace Zalnero.DataConverter.ClonedDependencies.GeneralSuiteAndModulesInterfaces {
    internal enum AUDCurveType
    {
        Undefined = 0,
        ResultCurve = 1,
        CorrectedCurve = 2,
        AdjustedCurve = 3,
        FreeCurve = 4
    }

    /// <summary>
    /// Same names and values as EarSide, so a cast between the two keeps the meaning, for example
    /// Left 1 to Left 1.
    /// </summary>
    internal enum Ch2EarSide
    {
        Undefined  = -1,
        Right = 0,
        Left = 1,
        Both = 2
    }

    /// <summary>
    /// None is the last member (4) rather than -1, so an unset field reads as AC.
    /// </summary>
    internal enum ConductionTypes
    {
        AC = 0,
        BC = 1,
        FF = 2,
        IP = 3,
        None = 4
    }

    internal enum EarSide
    {
        Undefined  = -1,
        Right = 0,
        Left = 1,
        Both = 2
    }

    internal enum InputTypes
    {
        Undefined  = -1,
        Tone = 0,
        WarbleTone = 1,
        NB = 2,
        WN = 3,
        SN = 4,
        CD = 5,
        MIC = 6,
        Wavefile = 7,
        TEN_Noise = 8,
        PedNoise = 9
    }

    /// <summary>
    /// Only Undefined is given a value, so the implicit numbering continues from it: Passive 0,
    /// Running 1, Waiting 2.
    /// </summary>
    internal enum IntesityStatus
    {
        Undefined  = -1,
        Passive,
        Running,
        Waiting
    }

    internal enum LineTypes
    {
        Solid,
        Dashed,
        Dotted,
        None
    }

    /// <summary>
    /// HL, MCL and UCL share 0 to 2 with SubMeasurementTypes, but TT is 7 here and 3 there.
    /// SpeechMeasurementTypes reuses 3 to 5 for WR1 to WR3, the numbers of SDS1 to SDS3, while its
    /// SRT is 0 against 6 here.
    /// </summary>
    internal enum MeasurementTypes
    {
        Undefined = -1,
        HL = 0,
        MCL = 1,
        UCL = 2,
        SDS1 = 3,
        SDS2 = 4,
        SDS3 = 5,
        SRT = 6,
        TT = 7
    }

    internal enum PulseType
    {
        Multi = 0,
        Single = 1,
        Continuous = 2
    }

    internal enum RegionCode
    {
        Undefined = -1,
        Neutral = 0,
        UK = 1,
        US = 2,
        DK = 3,
        FR = 4,
        DE = 5,
        SE = 6,
        ES = 7,
        AU = 8,
        Europe = 9,
        NorthAmerica = 10,
        JA = 11,
        IT = 12,
        NL = 13,
        DELBS = 14,
        CN = 15,
        US_Telemedicine = 16,
    }

    internal enum ScoreType
    {
        NotScored = -1,
        Incorrect  = 0,
        Correct = 1
    }

    internal enum SpeechMaterial
    {
        Unknown  = -1,
        Words = 0,
        Numbers = 1,
        Sentences = 2
    }

    internal enum SpeechMeasurementTypes
    {
        Undefined = -1,
        SRT  = 0,
        WR1  = 3,
        WR2  = 4,
        WR3  = 5,
    }

    internal enum SubMeasurementTypes
    {
        Undefined = -1,
        HL = 0,
        MCL = 1,
        UCL = 2,
        TT = 3
    }

    internal enum Syllabic
    {
        Unknown  = -1,
        SingleSyllabic  = 0,
        MultiSyllabic = 1
    }

    internal enum THCondidtion
    {
        Undefined  = -1,
        Unaided  = 0,
        Aided = 1
    }

    /// <summary>
    /// No member has the value 0, so an unset field holds an unnamed value that equals none of the
    /// listed tests.
    /// </summary>
    internal enum TestType
    {
        Undefined = -1,
        Tone = 1,
        Speech = 2,
        MLD = 3,
        Weber = 4,
        SISI = 5,
        HLS = 6,
        MHA = 7,
        Knaster = 8,
        QuickSIN = 9,
        HoertechOldenburger = 10,
        ToneDecay = 11,
        HughsonWestlake = 12,
        Tinnitus = 13,
        Bekesy = 14,
        ANL = 15,
        SIQ = 16,
        SIN = 17,
        IA_AMTAS = 18,
        VDBExpress = 19,
    }

    internal enum ThresholdStatus
    {    
        Undefined  = -1,
        Heard = 0,            
        NotHeard = 1,         
        NoReaction = 2,       
        HeardCenter = 3,      
        HeardRight = 4,       
        HeardLeft = 5,        
        CouldNotTest = 6,     
        DidNotTest = 7        
    }

    /// <summary>
    /// Undefined is 0, the default, unlike the -1 used by most enums here.
    /// </summary>
    internal enum TransducerTypes
    {
        Undefined = 0,
        TDH39 = 1,
        HDA200 = 2,
        HDA280 = 3,
        B71 = 4,
        A20 = 5,
        EAR3A = 6,
        EAR5A = 7,
        CIR22 = 8,
        KossR80 = 9,
        Holmco8103 = 10,
        DD45 = 11,
        BKH10 = 12,
        FreeFieldPower = 13,
        FreeFieldLine = 14,
        FreeFieldSpeaker = 15,
        HDA300 = 16,
        B81 = 17,
        IP30 = 18,
        DD450 = 19,
        DD65v2 = 20
    }

    internal enum ViewingMode
    {
        LookingDown = 0,
        SingleX = 1,
        SingleY = 2,
        Z = 3
    }
}
