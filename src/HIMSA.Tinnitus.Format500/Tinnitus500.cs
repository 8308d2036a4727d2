namespace HIMSA.Tinnitus.Format500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public enum SignalOutput_Type {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        NoSignalOutput,
        
        /// <remarks/>
        AirConductorLeft,
        
        /// <remarks/>
        AirConductorRight,
        
        /// <remarks/>
        AirConductorBinaural,
        
        /// <remarks/>
        BoneConductorLeft,
        
        /// <remarks/>
        BoneConductorRight,
        
        /// <remarks/>
        BoneConductorBinaural,
        
        /// <remarks/>
        FreeFieldLeft,
        
        /// <remarks/>
        FreeFieldRight,
        
        /// <remarks/>
        FreeFieldBinaural,
        
        /// <remarks/>
        InsertPhoneLeft,
        
        /// <remarks/>
        InsertPhoneRight,
        
        /// <remarks/>
        InsertPhoneBinaural,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public enum SignalUnit_Type {
        
        /// <remarks/>
        HL,
        
        /// <remarks/>
        SL,
        
        /// <remarks/>
        SPL,
        
        /// <remarks/>
        ABS,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public enum Signal_TypeSignal_Types {
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        NoSignal,
        
        /// <remarks/>
        Tone,
        
        /// <remarks/>
        Warble,
        
        /// <remarks/>
        NarrowBandNoise,
        
        /// <remarks/>
        TwoTone,
        
        /// <remarks/>
        WhiteNoise,
        
        /// <remarks/>
        PinkNoise,
        
        /// <remarks/>
        RainbowPassage,
        
        /// <remarks/>
        SpeechNoise,
        
        /// <remarks/>
        SpeechLike,
        
        /// <remarks/>
        LoudSpeech,
        
        /// <remarks/>
        OwnVoice,
        
        /// <remarks/>
        Icra2pb1f1mn,
        
        /// <remarks/>
        Icra3bsmnfn,
        
        /// <remarks/>
        Icra3bsmnmn,
        
        /// <remarks/>
        Icra6pbl,
        
        /// <remarks/>
        Icra6pbn,
        
        /// <remarks/>
        Icra6pbr,
        
        /// <remarks/>
        IcraUrgnml,
        
        /// <remarks/>
        IcraUrgnmn,
        
        /// <remarks/>
        IcraUrgnmr,
        
        /// <remarks/>
        SpeechNoiseILTASS,
        
        /// <remarks/>
        Aurins,
        
        /// <remarks/>
        ISTS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ISTS-MPO")]
        ISTSMPO,
        
        /// <remarks/>
        Other,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public enum TinnitusInhibitionSucess_Type {
        
        /// <remarks/>
        Partial,
        
        /// <remarks/>
        Complete,
        
        /// <remarks/>
        Combination,
        
        /// <remarks/>
        Exacerbation,
        
        /// <remarks/>
        NoResponse,
        
        /// <remarks/>
        CouldNotTest,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public enum TinnitusMatchSucess_Type {
        
        /// <remarks/>
        Partial,
        
        /// <remarks/>
        Complete,
        
        /// <remarks/>
        NoResponse,
        
        /// <remarks/>
        CouldNotTest,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public enum TinnitusPerceptionLocation_Type {
        
        /// <remarks/>
        Central,
        
        /// <remarks/>
        Binaural,
        
        /// <remarks/>
        MonauralRight,
        
        /// <remarks/>
        MonauralLeft,
        
        /// <remarks/>
        VariableLocation,
        
        /// <remarks/>
        Unknown,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public enum TinnitusTemporalCharacteristic_Type {
        
        /// <remarks/>
        Steady,
        
        /// <remarks/>
        Pulsatile,
        
        /// <remarks/>
        Fluctuating,
        
        /// <remarks/>
        Unknown,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public enum Transducer_Type {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        NoTransducer,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        HearingInstrument,
        
        /// <remarks/>
        TDH39,
        
        /// <remarks/>
        HDA200,
        
        /// <remarks/>
        EARTONE3A,
        
        /// <remarks/>
        DT48,
        
        /// <remarks/>
        TDH49,
        
        /// <remarks/>
        B71,
        
        /// <remarks/>
        B72,
        
        /// <remarks/>
        Beoton,
        
        /// <remarks/>
        Holmberg,
        
        /// <remarks/>
        EARTONE5A,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Eartone3A-ABR")]
        Eartone3AABR,
        
        /// <remarks/>
        TDH50,
        
        /// <remarks/>
        IP30,
        
        /// <remarks/>
        IP30_10Ohm,
        
        /// <remarks/>
        IP30_50Ohm,
        
        /// <remarks/>
        DD45,
        
        /// <remarks/>
        DD450,
        
        /// <remarks/>
        B81,
        
        /// <remarks/>
        DD65,
        
        /// <remarks/>
        DD65v2,
        
        /// <remarks/>
        Holmco_PD81,
        
        /// <remarks/>
        Holmco_PD95,
        
        /// <remarks/>
        HDA280,
        
        /// <remarks/>
        HDA300,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BC-1")]
        BC1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BC-2")]
        BC2,
    }
}
