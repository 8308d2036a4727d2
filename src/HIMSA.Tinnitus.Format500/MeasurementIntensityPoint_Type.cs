namespace HIMSA.Tinnitus.Format500 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public partial class MeasurementIntensityPoint_Type {
        
        private Intensity_Type[] stimulusIntensityField;
        
        private string stimulusFrequencyField;
        
        private string maskingFrequencyField;
        
        private Intensity_Type[] maskingIntensityField;
        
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
