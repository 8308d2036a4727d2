namespace SoltaRia.Data.Himsa.Rem.ProprietaryDataReaders
{
    /// <summary>
    /// Right is 0, so a default value reads as Right, not Undefined.
    /// </summary>
    public enum EarSide
    {
        Undefined = -1, //not 0 due to core code. 
        Right, // = 0; not specified in XLS = default value 
        Left,// = 1;
        Both,// = 2; not specified in XLS
    }

    /// <summary>
    /// -1 means not specified; 0 means measured.
    /// </summary>
    public enum RecordedMethod
    {
        NotSpecified = -1,
        Measured = 0,  // Measured on the ear 
        TransferedFromOppositeEar = 1, // Transferred from the contralateral ear 
        TransferedFromHistoricSession = 2, // Transferred from a historic session 
        Predicted = 3,  // Predicted using a prediction algorithm 
        Edited = 4,  // Edited from a historic or calculated session 
        ManualyEntered = 5,  //data was entered numerically manually 
        SimulatedHardware = 6,
        Calculated = 7,
        HearingAidTransition = 8
    }

    /// <summary>
    /// 0 is FFT, then fractional-octave resolutions from 1/3 to 1/24.
    /// </summary>
    public enum RecordingMethod
    {
        FFT = 0,
        Octave_1_3 = 1,
        Octave_1_6 = 2,
        Octave_1_12 = 3,
        Octave_1_24 = 4,
    }

    /// <summary>
    /// REAR is 1 here, but 3 in FreqMeasTypes; check which enum is in scope before casting.
    /// </summary>
    public enum TestType
    {
        REUR = 0,
        REAR = 1,
        OpenFit = 2,
        RECD = 3,
        REIG = 4,
        REOR = 5,
        InputOutput = 6,
        SpeechMap = 7,
        Unknown = 8,
    }

    /// <summary>
    /// From WarbleTone = 1 the values count up by order, so inserting a member shifts every later
    /// stored code.
    /// </summary>
    public enum StimulusType
    {
        Custom = -2,
        UNDEF = -1, //there is no such hard coding, this is for better code readability 
        WarbleTone = 1,
        PureTone,
        RandomNoise,
        PseudoRandomNoise,
        Chirp,
        WNBandLimited,
        ICRAurgnmn,
        ICRAurgnmr,
        ICRAurgnml,
        ICRA3bsmnfn,
        ICRA3bsmnmn,
        ICRA2pb1f1mn,
        ICRA6pbn,
        ICRA6pbr,
        ICRA6pbl,
        SpeechDialog,
        SpeechFemale,
        SpeechMale,
        SoundFile,
        LiveVoice,
        ISTS,
        PinkNoise,
        NarrowBandNoise,
        SpeechFemaleDE,
        SpeechFemaleUK,
        SpeechFemaleUS,
        SpeechFemaleFR,
        SpeechFemaleIT,
        SpeechFemaleJA,
        SpeechFemaleNL,
        SpeechFemaleDA,
        SpeechFemaleES,
        SpeechMaleDE,
        SpeechMaleUK,
        SpeechMaleUS,
        SpeechMaleFR,
        SpeechMaleIT,
        SpeechMaleJA,
        SpeechMaleNL,
        SpeechMaleDA,
        SpeechMaleES,
        SpeechNoise,
        Chicks,
        Contrabass,
        Flute,
        IFFMdouble,
        IFnoise,
        JazzMusic,
        Keyboard,
        Leaves,
        LoudAirplane,
        LoudConstruction,
        LoudTraffic,
        LoudTrain,
        MusicClassic,
        MusicJazz,
        Newspaper,
        Party,
        RunningWater,
        SoftBirds,
        SoftFan,
        ThunderDistant,
        ThunderNear,
        Waves,
        IFFM,
        NBNS,
        NBNSH,
        EuhaMpo
    }

    /// <summary>
    ///  For REM only: coupler types 
    /// </summary>
    public enum CouplerType
    {
        /// <summary>
        /// 0 means undefined coupler.
        /// </summary>
        Coupler_Undef = 0, // please use update "GetCouplerTypeDisplayStr" to adjust defs  
        Coupler_RealEar = 1,
        Coupler_2ccIEC126 = 2,
        Coupler_EarSimIEC711 = 3,
        Coupler_0_4cc_IECTS62886 = 4
    }
}
