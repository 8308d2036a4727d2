namespace HIMSA.Tinnitus.Format500 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public partial class MeasurementFrequencyPoint_Type {
        
        private string stimulusFrequencyField;
        
        private Intensity_Type[] stimulusIntensityField;
        
        private Bandwidth_Type stimulusBandwidthField;
        
        private decimal stimulusPulseDurationField;
        
        private bool stimulusPulseDurationFieldSpecified;
        
        private string maskingFrequencyField;
        
        private Intensity_Type[] maskingIntensityField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string StimulusFrequency {
            get {
                return this.stimulusFrequencyField;
            }
            set {
                this.stimulusFrequencyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("StimulusIntensity")]
        public Intensity_Type[] StimulusIntensity {
            get {
                return this.stimulusIntensityField;
            }
            set {
                this.stimulusIntensityField = value;
            }
        }
        
        /// <remarks/>
        public Bandwidth_Type StimulusBandwidth {
            get {
                return this.stimulusBandwidthField;
            }
            set {
                this.stimulusBandwidthField = value;
            }
        }
        
        /// <remarks/>
        public decimal StimulusPulseDuration {
            get {
                return this.stimulusPulseDurationField;
            }
            set {
                this.stimulusPulseDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StimulusPulseDurationSpecified {
            get {
                return this.stimulusPulseDurationFieldSpecified;
            }
            set {
                this.stimulusPulseDurationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string MaskingFrequency {
            get {
                return this.maskingFrequencyField;
            }
            set {
                this.maskingFrequencyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MaskingIntensity")]
        public Intensity_Type[] MaskingIntensity {
            get {
                return this.maskingIntensityField;
            }
            set {
                this.maskingIntensityField = value;
            }
        }
    }
}
