namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// The audiometry tests. The numbers of Tone to VDBExpress are those of the audiogram data. The
    /// members are declared in ascending order of their numbers (as unsigned), each number's main
    /// name placed where Enum.ToString looks first, so ToString gives the main name whatever name a
    /// value was set under.
    /// </summary>
    public enum TestType
    {
        ToneThreshold = Tone,
        Audiometer = Tone,
        Tone = 1,
        Audiometry = Tone,
        PureToneAudiometry = Tone,
        Speech = 2,
        WordRecognition = Speech,
        Mld = MLD,
        MLD = 3,
        Weber = 4,
        Sisi = SISI,
        sisi = SISI,
        SISI = 5,
        SisiTest = SISI,
        HLS = 6,
        MHA = 7,
        Kamm = 8,
        QuickSin = QuickSIN,
        QuickSIN = 9,
        HOLMatrix = 10,
        HoertestElectroSystem = HOLMatrix,
        ToneDecay = 11,
        ToneDecayTest = ToneDecay,
        HughsonWestlake = 12,
        MatchTinnitusFrequency = 13,
        Bekesy = 14,
        BekesyTest = Bekesy,
        ANL = 15,
        SIQ = 16,
        SpeechPerception = SIQ,
        SPIN = SIN,
        SIN = 17,
        SpeechPerceptionInNoise = SIN,
        Amtas = IaAmtas,
        IaAmtas = 18,
        VDB = VDBExpress,
        VDBExpress = 19,
        SPEECHREVERSE = 20,
        AEP_Result = 21,
        OAE_Result = 22,
        SISP_Result = 23,
        ART = 24,
        HFUL = 25,
        HentschelTest = 26,
        HighFrequencyAudiometry = 27,
        StenguerTest = 28,
        HightFrequencyStenguerTest = 29,
        TwoToneTest = 30,
        WineTest = 31,
        None = -1,
        NotSet = None,
    }
}
