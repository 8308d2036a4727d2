namespace HIMSA.AudioSession.Format502 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public enum WeberPointStatus_Type {
        
        /// <remarks/>
        Right,
        
        /// <remarks/>
        Left,
        
        /// <remarks/>
        Center,
        
        /// <remarks/>
        NoResponse,
        
        /// <remarks/>
        NotAudible,
        
        /// <remarks/>
        AudibleButCantTellWhichSide,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public enum dBweighting_Type {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        NodBWeighting,
        
        /// <remarks/>
        HL,
        
        /// <remarks/>
        SPL,
        
        /// <remarks/>
        ABS,
        
        /// <remarks/>
        CSL,
        
        /// <remarks/>
        User1,
        
        /// <remarks/>
        User2,
        
        /// <remarks/>
        User3,
    }
}
